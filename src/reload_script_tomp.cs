/*
 * Runs the same press-and-release cycle as the m40 reload script, with three differences: only the
 * rel_part_back clip plays, at speed 1.5; bulletStomp holds the count; and WaitCaure and
 * Bullets_Fall fire after 0.08 s and 0.85 s. clip_script_tomp reads OnceReloaded so that a count
 * of 1 instead of 0 is left when clip is toggled off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class reload_script_tomp : MonoBehaviour {
	public static bool OnceReloaded = false;
	
	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Bull_Fall;
	
	public static bool reloaded = false;	
	Animation anim;
	AudioSource aud;
	
	GameObject MetakEff;
	
	GameObject DummyBullet;
	
	/// <summary>
	/// OnEnable runs before Start and again on every re-enable, so the scene references are
	/// refreshed each time, while the flags are reset only once, in Start.
	/// </summary>
	void OnEnable () {
		GameObject animPartObject = GameObject.Find("rel_button");
		anim = animPartObject.GetComponent<Animation>();
		GameObject audioPartObject = GameObject.Find("rel_button");
		aud = audioPartObject.GetComponent<AudioSource>();
		
		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find("Metak11");
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void Start () {
		reloaded = false;
		OnceReloaded = false;
	}

	void rel_part_back () {
		anim["rel_part_back"].normalizedTime = 0;
		anim["rel_part_back"].speed = 1.5f;
		anim.CrossFade("rel_part_back");
	}
	
	void rel_part_fwd () {
		anim["rel_part_back"].normalizedTime = 1;
		anim["rel_part_back"].speed = -1.5f;
		anim.CrossFade("rel_part_back");
	}
	
	/// <summary>
	/// Plays at 4.5, three times rel_part_back's speed.
	/// </summary>
	void rel_part_backX3 () {
		anim["rel_part_back"].normalizedTime = 0;
		anim["rel_part_back"].speed = 4.5f;
		anim.CrossFade("rel_part_back");
		
	}
	
	void MetakAnim () {
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	void OnMouseDown () {
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.7f;

		// Setting reloaded here makes the following first-press block skip, so a press decrements
		// the count only once OnceReloaded is set.
		if (!reloaded && OnceReloaded) {
			reloaded = true;
			 rel_part_back();
			if (bulletStomp.Bullets >= 1) {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
			aud.PlayOneShot(Gun_Reload_Back);
			StartCoroutine ("WaitCaure");
			StartCoroutine (Bullets_Fall ());
			
			GameObject gui_bullets = GameObject.Find("gui_bullets");
			bulletStomp bullets = (bulletStomp)gui_bullets.GetComponent(typeof(bulletStomp));
			bullets.dec_bulets();
		}
		if (!reloaded && !OnceReloaded) {
			rel_part_back();
			aud.PlayOneShot(Gun_Reload_Back);
			reloaded = true;
			OnceReloaded = true;
		}
	}
	
	void OnMouseUp () {
		shakeRotate.rotateFloat = 0.12f;
		shakeRotate.rotate = 0f;
		// The sprite is hidden first, and the branches below show it again when
		// bulletStomp.Bullets is at least 1, so a release with neither flag set leaves it hidden.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

		if (reloaded) {
			rel_part_fwd();
			aud.PlayOneShot(Gun_Reload_Fwd);
			reloaded = false;
			OnceReloaded = true;
			DummyBullet.GetComponent<SpriteRenderer>().enabled = bulletStomp.Bullets >= 1;
		}
		else if (OnceReloaded) {
			rel_part_fwd();
			aud.PlayOneShot(Gun_Reload_Fwd);
			if (bulletStomp.Bullets < 1) {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			} else {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}	
		}
	}	
	
	IEnumerator WaitCaure () {
		// This delay is shorter than the m40's 0.147 s.
		yield return new WaitForSeconds(0.08F);
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		MetakAnim();
		yield return new WaitForSeconds(0.1F);
		if (OnceReloaded) {
			if (bulletStomp.Bullets < 1) {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			} else {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
	
	IEnumerator Bullets_Fall () {
		yield return new WaitForSeconds(0.85F);
		aud.PlayOneShot(Bull_Fall);
	}
}
