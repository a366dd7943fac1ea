/*
 * Each mouse release toggles the clip in or out, tracked by the static p238_click. Going in plays
 * p238_clip_up, a sound and a short camera shake, and refills the bullet count. Going out plays
 * p238_clip_down and empties the count, keeping 1 if p238_reload_script.p238_OnceReloaded is set.
 * It also resets the shot counter p238_trigger.P and calls main_init.SarzerReklama once P reaches
 * twice p238_bullets.max_bullets.
 */
using System.Collections;
using UnityEngine;

public class p238_clip_script : MonoBehaviour
{
	public static bool p238_click = false;

	public AudioClip clip_in;

	public AudioClip clip_out;

	private Animation cea;

	private AudioSource ces;

	private void Start()
	{
		p238_click = false;
		// ces is assigned in OnEnable, which Unity runs before Start for an enabled component.
		ces.pitch = 0.85f;
	}

	private void OnEnable()
	{
		GameObject t_anim = GameObject.Find("p238_028_clip_empty");
		cea = t_anim.GetComponent<Animation>();
		GameObject t_aud = GameObject.Find("p238_028_clip_empty");
		ces = t_aud.GetComponent<AudioSource>();
	}

	private void OnMouseUp()
	{
		if (!p238_click)
		{
			p238_click = true;
			cea.Play("p238_clip_up");
			ces.PlayOneShot(clip_in);
			StartCoroutine(Shake());
			GameObject gui_bullets = GameObject.Find("p238_gui_bullets");
			p238_bullets bullets = (p238_bullets)gui_bullets.GetComponent(typeof(p238_bullets));
			// The two checks run in sequence. A count of 0 becomes 7, and the count of 1 left
			// after removal with p238_OnceReloaded set becomes 8. Any other count is left
			// unchanged.
			if (p238_bullets.Bullets == 0)
			{
				bullets.set_bulets_p238(7);
			}
			if (p238_bullets.Bullets == 1)
			{
				bullets.set_bulets_p238(8);
			}
		}
		else if (p238_click)
		{
			p238_click = false;
			cea.Play("p238_clip_down");
			ces.PlayOneShot(clip_out);
			shakeRotate.rotateFloat = 0.18f;
			shakeRotate.rotate = 0.5f;
			if (p238_trigger.P >= p238_bullets.max_bullets * 2)
			{
				main_init.SarzerReklama();
				p238_trigger.P = 0;
			}
			GameObject gui_bullets = GameObject.Find("p238_gui_bullets");
			p238_bullets bullets = (p238_bullets)gui_bullets.GetComponent(typeof(p238_bullets));
			bullets.set_bulets_p238(0);
			// The count is first zeroed and then set to 1, so only the round kept by
			// p238_OnceReloaded survives removal.
			if (p238_reload_script.p238_OnceReloaded)
			{
				bullets.set_bulets_p238(1);
			}
		}
	}

	/// <summary>
	/// Tilts shakeRotate to -1.5 after 0.09 s, then levels it to 0 after another 0.13 s.
	/// </summary>
	private IEnumerator Shake()
	{
		yield return new WaitForSeconds(0.09f);
		shakeRotate.rotateFloat = 0.18f;
		shakeRotate.rotate = -1.5f;
		yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0f;
	}
}
