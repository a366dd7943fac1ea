/*
 * Toggles the part on the object p238_028_back_trigger on each click while
 * p238_reload_script.p238_reloaded is false: the static p238_trigger flips, the
 * p238_back_trigger_back clip plays forward or in reverse, and GUN_COCK plays. p238_reload_script
 * and p238_trigger also call b_trig_back and b_trig_fwdX4 through SendMessage and set p238_trigger
 * themselves, so the flag has to match the pose the clip was last driven to.
 */
using UnityEngine;

public class p238_back_trigger : MonoBehaviour
{
	public static bool p238_trigger = false;

	public AudioClip GUN_COCK;

	private Animation bta;

	private void Start()
	{
		p238_trigger = false;
	}

	private void OnEnable()
	{
		GameObject t_anim = GameObject.Find("p238_028_back_trigger");
		bta = t_anim.GetComponent<Animation>();
	}

	public void b_trig_back()
	{
		bta["p238_back_trigger_back"].normalizedTime = 0f;
		bta["p238_back_trigger_back"].speed = 1f;
		bta.CrossFade("p238_back_trigger_back");
	}

	public void b_trig_fwd()
	{
		bta["p238_back_trigger_back"].normalizedTime = 1f;
		bta["p238_back_trigger_back"].speed = -1f;
		bta.CrossFade("p238_back_trigger_back");
	}

	public void b_trig_fwdX4()
	{
		// Reverse playback at four times normal speed, used after a shot to snap the part back.
		bta["p238_back_trigger_back"].normalizedTime = 1f;
		bta["p238_back_trigger_back"].speed = -4f;
		bta.CrossFade("p238_back_trigger_back");
	}

	private void OnMouseDown()
	{
		GameObject t_aud = GameObject.Find("p238_028_back_trigger");
		AudioSource aud = t_aud.GetComponent<AudioSource>();
		if (!p238_reload_script.p238_reloaded)
		{
			if (!p238_trigger)
			{
				p238_trigger = true;
				b_trig_back();
				aud.PlayOneShot(GUN_COCK);
			}
			else if (p238_trigger)
			{
				p238_trigger = false;
				b_trig_fwd();
				aud.PlayOneShot(GUN_COCK);
			}
		}
	}
}
