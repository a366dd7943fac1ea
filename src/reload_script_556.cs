/*
 * Handles the reload panel on "rel_button": pressing pulls the "rel_part_back" animation back, and
 * releasing plays it forward again, each with its sound. Two static flags track state: reloaded is
 * true while a pull is held, and OnceReloaded becomes true after the first pull. Every later pull
 * decrements the bullets_s556 count, flashes the "Metak11" sprite, emits one particle from "Meci"
 * and plays Bull_Fall 0.8 s later.
 */
using UnityEngine;
using System.Collections;

public class reload_script_556 : MonoBehaviour {
	public static bool reloaded = false; 
	public static bool OnceReloaded;
	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Bull_Fall;
	private Animation anim;
	private AudioSource aud;
	private GameObject MetakEff;
	private GameObject DummyBullet; 

	void OnEnable () 
	{
		GameObject ob = GameObject.Find("rel_button");
		anim = ob.GetComponent<Animation>();
		GameObject ob1 = GameObject.Find("rel_button");
		aud = ob1.GetComponent<AudioSource>();

		MetakEff = GameObject.Find ("Meci");
		DummyBullet = GameObject.Find("Metak11");
		// The sprite starts hidden; later steps show it only while the count is at least 1.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}
	void Start()
	{
		reloaded = false;
		OnceReloaded = false;
	}

	void rel_part_back()
	{
		anim["rel_part_back"].normalizedTime = 0;
		anim["rel_part_back"].speed = 1.2f;
		anim.CrossFade("rel_part_back");
	}
	void rel_part_fwd()
	{
		// Reuses the back clip from its end at speed -1.2, so the forward motion mirrors the pull
		// at the same pace.
		anim["rel_part_back"].normalizedTime = 1;
		anim["rel_part_back"].speed = -1.2f;
		anim.CrossFade("rel_part_back");
	}

	void rel_part_backX4()
	{
		// Same clip played forward at speed 4, about 3.3 times faster than rel_part_back.
		anim["rel_part_back"].normalizedTime = 0;
		anim["rel_part_back"].speed = 4f;
		anim.CrossFade("rel_part_back");
	}

	void MetakAnim()
	{
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}


	void OnMouseDown()
	{
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.7f;
		// The first pull only arms the panel, and a press while reloaded is still true changes
		// nothing but the shake values.
		if(reloaded == false && OnceReloaded == true)
		{
			reloaded = true;
			if(bullets_s556.Bullets >= 1) DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			rel_part_back();
			aud.PlayOneShot(Gun_Reload_Back); // мы зарядили - раздаётся звук, мы подняли - звук
			StartCoroutine("WaitCaure");
			StartCoroutine(Bullets_Fall());
			GameObject ob = GameObject.Find("gui_bullets");
			bullets_s556 bullets = (bullets_s556)ob.GetComponent(typeof(bullets_s556));
			bullets.dec_bulets(); 
		}
		else if (reloaded == false && OnceReloaded == false)
		{
			rel_part_back();
			aud.PlayOneShot(Gun_Reload_Back);  // начало высовывания, паф.
			reloaded = true;
			OnceReloaded = true;
		}
	}

	void OnMouseUp()
	{
		shakeRotate.rotateFloat = 0.12f;
		shakeRotate.rotate = 0.0f;
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

		// reloaded is true here only when OnMouseDown took one of its two branches on this click.
		if(reloaded == true)  // Если пуля зарядилась - сразу убираем паневельку, патроны в стороны.
		{
			rel_part_fwd(); // опускаем паневельку
			aud.PlayOneShot(Gun_Reload_Fwd); // мы зарядили - раздаётся звук, мы подняли - звук
			reloaded = false;
			OnceReloaded = true;
			// The sprite was hidden at the top of this method and reappears only when at least one
			// bullet is left.
			DummyBullet.GetComponent<SpriteRenderer>().enabled = bullets_s556.Bullets >= 1;
		}
		else if(OnceReloaded == true)  // заряжене закончено раньше
		{
			rel_part_fwd(); // опускаем паневельку
			aud.PlayOneShot(Gun_Reload_Fwd);
			if(bullets_s556.Bullets < 1) DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			else DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	/// <summary>
	/// The sprite is hidden and one particle emitted at 0.14 s; at 0.24 s the sprite returns if the
	/// count is still at least 1.
	/// </summary>
	IEnumerator WaitCaure()
	{
		yield return new WaitForSeconds(0.14f);
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		MetakAnim();
		yield return new WaitForSeconds(0.1f);
		if(OnceReloaded == true)
		{
			if(bullets_s556.Bullets < 1) DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			else DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		}
	} 


	IEnumerator Bullets_Fall()
	{
		yield return new WaitForSeconds(0.8f);
		aud.PlayOneShot(Bull_Fall);
	}
}
