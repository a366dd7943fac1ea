/*
 * Toggles a magazine in or out on each click on this object. The static clip flag picks the
 * branch, the "clip_full" object supplies the animation and sound, and the bullets_s556 component
 * on "gui_bullets" gets the new count.
 */
using UnityEngine;
using System.Collections;

public class clip_script_556 : MonoBehaviour 
{
	public static bool clip = false;
	public AudioClip clip_in;
	public AudioClip clip_out;
	private Animation anim;
	private AudioSource aud;
	
	void Start () 
	{
		// The static initializer runs only once per type, so each new instance resets the shared
		// flag here.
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
		bullets_s556 bullets = (bullets_s556)ob.GetComponent(typeof(bullets_s556));
		// A count of 0 becomes 30 and a count of 1 becomes 31; any other count is left as it is.
		if(bullets_s556.Bullets == 0)
		{
			bullets.set_bulets(30);
		}
		if(bullets_s556.Bullets == 1)
		{
			bullets.set_bulets(31);
		}
		}
		else if (clip == true)
		{
			clip = false;
			anim.Play("clip_down");
			aud.PlayOneShot(clip_out);
			shakeRotate.rotateFloat = 0.12f;
			shakeRotate.rotate = -0.5f;
			// When trigger_script_556.P reaches twice max_bullets, main_init.SarzerReklama is
			// called and the counter restarts from 0.
			if(trigger_script_556.P >= bullets_s556.max_bullets*2)
			{
				main_init.SarzerReklama();
				trigger_script_556.P = 0;
			}
			GameObject ob = GameObject.Find("gui_bullets");
			bullets_s556 bullets = (bullets_s556)ob.GetComponent(typeof(bullets_s556));
			bullets.set_bulets(0);
			if(reload_script_556.OnceReloaded)
			{
				bullets.set_bulets (1);
			}
		}
	}

	IEnumerator Shake()
	{
		// The first shake values are written 0.09 s after the click and reset at 0.22 s.
		yield return new WaitForSeconds(0.09f);
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 1.5f;
		yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0.0f;
	}
}
