/*
 * Mirrors clip_script_556 for the bullets_m40 counters: a click flips the static clip flag, plays
 * "clip_up" or "clip_down" with its sound and rewrites the count on "gui_bullets". A removal also
 * presses the "clip_button" animation forward. OnMouseUp then sees clip as false and plays the
 * animation backward to release the button.
 */
using UnityEngine;
using System.Collections;

public class clip_script_m40 : MonoBehaviour 
{
	public static bool clip = false;
	public AudioClip clip_in;
	public AudioClip clip_out;
	private Animation anim;
	private AudioSource aud;
	
	void Start () 
	{
		clip = false;
		GameObject ob = GameObject.Find("clip_full");
		anim = ob.GetComponent<Animation>();
		GameObject ob1 = GameObject.Find("clip_full");
		aud = ob1.GetComponent<AudioSource>();
	}

	void OnMouseDown()
	{
		if (!clip)
		{
			clip = true;
			anim.Play("clip_up");
			StartCoroutine(Shake ());
						
			aud.PlayOneShot(clip_in);
			GameObject ob = GameObject.Find("gui_bullets");
			bullets_m40 bullets = (bullets_m40)ob.GetComponent(typeof(bullets_m40));
			// A count of 0 becomes 30 and a count of 1 becomes 31; other counts stay unchanged.
			if(bullets_m40.Bullets == 0)
			{
				bullets.set_bulets(30);
			}
			if(bullets_m40.Bullets == 1)
			{
				bullets.set_bulets(31);
			}
		}
		else if (clip)
		{
			clip = false;
			anim.Play("clip_down");
			aud.PlayOneShot(clip_out);
			shakeRotate.rotateFloat = 0.12f;
			shakeRotate.rotate = -0.5f;
			if(trigger_script_m40.P >= bullets_m40.max_bullets*2)
			{
				main_init.SarzerReklama();
				trigger_script_m40.P = 0;
			}
			GameObject ob1 = GameObject.Find("clip_button");
			Animation button_anim = ob1.GetComponent<Animation>();
			button_anim.Play("clip_button_down");
			// Rewinding to the start at speed 1 makes each removal replay the press from the
			// beginning, even if the clip was partly played.
			button_anim["clip_button_down"].normalizedTime = 0;
			button_anim["clip_button_down"].speed = 1;
			button_anim.CrossFade("clip_button_down");
			GameObject ob = GameObject.Find("gui_bullets");
			bullets_m40 bullets = (bullets_m40)ob.GetComponent(typeof(bullets_m40));
			bullets.set_bulets(0);
			if(reload_script_m40.OnceReloaded)
			{
				bullets.set_bulets (1);
			}
		}
	}
	
	void OnMouseUp()
	{
		// A click that inserts the magazine leaves clip true, so only a removal click runs this
		// reverse play, from the end at speed -1 back to the start.
		if(!clip)
		{
			GameObject ob1 = GameObject.Find("clip_button");
			Animation button_anim = ob1.GetComponent<Animation>();
			button_anim.Play("clip_button_down");
			button_anim["clip_button_down"].normalizedTime = 1;
			button_anim["clip_button_down"].speed = -1;
			button_anim.CrossFade("clip_button_down");
		}
	}
	
	IEnumerator Shake()
	{
		// The delays add up, so the first shake comes at 0.165 s and the reset at 0.295 s after
		// the click.
		yield return new WaitForSeconds(0.165f);
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 1.5f;
		yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0.0f;
	}
}
