/*
 * Toggles a magazine in and out on each click, and the static flag clip records which state it is
 * in. Inserting plays clip_up and clip_in, runs the timed Shake sequence and refills bulletStomp.
 * Removing plays clip_down and clip_out and may call main_init.SarzerReklama. It then empties the
 * count, but leaves it at 1 when reload_script_tomp.OnceReloaded is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class clip_script_tomp : MonoBehaviour {
	/// <summary>
	/// Static so it outlives scene reloads, which is why Start sets it back to false.
	/// </summary>
	public static bool clip = false;
	public AudioClip clip_in;
	public AudioClip clip_out;
	
	Animation anim;
	AudioSource aud;
	
	void Start () {
		clip = false;	
		GameObject animPartObject = GameObject.Find("clip_full");
		anim = animPartObject.GetComponent<Animation>();
		GameObject audioPartObject = GameObject.Find("clip_full");
		aud = audioPartObject.GetComponent<AudioSource>();
	}
	
	IEnumerator Shake () {
		yield return new WaitForSeconds(0.14F);
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 1.5f;
		yield return new WaitForSeconds(0.13F);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0f;
	}
	
	void OnMouseDown () {
		if (!clip) {
			clip = true;
			anim.Play("clip_up");
			aud.PlayOneShot(clip_in);
			StartCoroutine(Shake ());
			GameObject stompObject = GameObject.Find("gui_bullets");
			bulletStomp stomp = (bulletStomp)stompObject.GetComponent(typeof(bulletStomp));
			// Refill example: a count of 0 becomes 30, and a count of 1 becomes 31.
			if (bulletStomp.Bullets == 0) {
				stomp.set_bulets(30); 
			}
			
			if (bulletStomp.Bullets == 1) {
				stomp.set_bulets(31);
			}
		} else if (clip) {			
			clip = false;
			anim.Play("clip_down");
			aud.PlayOneShot(clip_out);

			shakeRotate.rotateFloat = 0.12f;
			shakeRotate.rotate = -0.5f;
			
			// Example: if bulletStomp.max_bullets is 30, this fires once trigger_script_tomp.P
			// reaches 60.
			if (trigger_script_tomp.P >= bulletStomp.max_bullets *2) {
			main_init.SarzerReklama();
			trigger_script_tomp.P = 0;
			}
			
			GameObject stompObject = GameObject.Find("gui_bullets");
			bulletStomp stomp = (bulletStomp)stompObject.GetComponent(typeof(bulletStomp));
			stomp.set_bulets(0);
			
			if (reload_script_tomp.OnceReloaded) {
				stomp.set_bulets(1);
			}
		}
	}
}
