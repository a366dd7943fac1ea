/*
 * Handles presses on rel_button: a press plays the rel_part_back and rel_panel clips forward, and
 * the release plays them in reverse, each with a sound and shakeRotate values. Two static flags
 * choose the path: reloaded marks a press in progress, and OnceReloaded marks that a first cycle
 * has happened. The first press only cycles. Each later press also shows the Metak11 sprite when
 * bullets_m40.Bullets is at least 1, runs WaitCaure and Bullets_Fall, and calls dec_bulets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class reload_script_m40 : MonoBehaviour {
	public static bool OnceReloaded = false;
	
	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Bull_Fall;
	
	public static bool reloaded = false;	
	Animation anim;
	Animation anim2;
	AudioSource aud;
	
	GameObject MetakEff;
	GameObject DummyBullet;
	
	void Start () {
		reloaded = false;
		OnceReloaded = false;
		GameObject animPartObject = GameObject.Find("rel_button");
		anim = animPartObject.GetComponent<Animation>();
		GameObject audioPartObject = GameObject.Find("rel_button");
		aud = audioPartObject.GetComponent<AudioSource>();
		
		GameObject animPanelObject = GameObject.Find("rel_panel");
		anim2 = animPanelObject.GetComponent<Animation>();
		
		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find("Metak11");
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}

	void MetakAnim () {
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	void rel_part_back () {
		anim["rel_part_back"].normalizedTime = 0;
		anim["rel_part_back"].speed = 1.0f;
		anim.CrossFade("rel_part_back");
	}
	
	void rel_part_fwd () {
		// Starting at normalizedTime 1 with speed -1 runs the same clip backwards to its start, so
		// rel_part_back serves both directions.
		anim["rel_part_back"].normalizedTime = 1;
		anim["rel_part_back"].speed = -1.0f;
		anim.CrossFade("rel_part_back");
	}
	
	void rel_panel_back () {
		anim2["rel_panel"].normalizedTime = 0;
		anim2["rel_panel"].speed = 1.0f;
		anim2.CrossFade("rel_panel");
	}
	
	void rel_panel_fwd () {
		anim2["rel_panel"].normalizedTime = 1;
		anim2["rel_panel"].speed = -1.0f;
		anim2.CrossFade("rel_panel");
	}

	void OnMouseDown () {
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.7f;

		// This branch sets reloaded, so the next block's !reloaded test fails; the first-press
		// block therefore runs only while OnceReloaded is still false.
		if (!reloaded && OnceReloaded) {
			reloaded = true;
		 	rel_part_back();
			rel_panel_back();
			aud.PlayOneShot(Gun_Reload_Back);
			if (bullets_m40.Bullets >= 1) {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		}
			StartCoroutine ("WaitCaure");
			StartCoroutine (Bullets_Fall ());
			
			GameObject gui_bullets = GameObject.Find("gui_bullets");
			bullets_m40 bullets = (bullets_m40)gui_bullets.GetComponent(typeof(bullets_m40));
			bullets.dec_bulets();
		}
		if (!reloaded && !OnceReloaded) {
			rel_part_back();
			rel_panel_back();
			aud.PlayOneShot(Gun_Reload_Back);
			reloaded = true;
			OnceReloaded = true;
		}
	}
	
	void OnMouseUp () {
		shakeRotate.rotateFloat = 0.12f;
		shakeRotate.rotate = 0f;

		// reloaded is true here when the press was handled; the else branch covers a release that
		// arrives with reloaded already false.
		if (reloaded) {
			rel_part_fwd();
			rel_panel_fwd();
			aud.PlayOneShot(Gun_Reload_Fwd);
			reloaded = false;
			OnceReloaded = true;
			DummyBullet.GetComponent<SpriteRenderer>().enabled = bullets_m40.Bullets >= 1;
		}
		else if (OnceReloaded) {
			rel_part_fwd();
			rel_panel_fwd();
			aud.PlayOneShot(Gun_Reload_Fwd);
			if (bullets_m40.Bullets < 1) {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			} else {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}	
		}
	}	
	
	IEnumerator WaitCaure () {
		// After 0.147 s the sprite hides and one particle is emitted from Meci; 0.1 s later the
		// sprite reappears only if rounds remain.
		yield return new WaitForSeconds(0.147F);
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		MetakAnim();
		yield return new WaitForSeconds(0.1F);
		if (OnceReloaded) {
			if (bullets_m40.Bullets < 1) {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			} else {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
	
	IEnumerator Bullets_Fall () {
		yield return new WaitForSeconds(0.8F);
		aud.PlayOneShot(Bull_Fall);
	}
}
