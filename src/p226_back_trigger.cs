/*
 * Toggles a part between two poses on each click while p226_reload_script.p226_reloaded is false:
 * the static p226_trigger flips, the p226_back_trigger_back clip cross-fades forward or in
 * reverse, and GUN_COCK plays. OnEnable caches the Animation of the object named
 * p226_back_trigger, so the animation methods need it to have run first.
 */
using UnityEngine;

public class p226_back_trigger : MonoBehaviour
{
	public static bool p226_trigger = false;

	public AudioClip GUN_COCK;

	private Animation bta;

	private void Start()
	{
		// A static keeps its value from an earlier scene, so it is cleared on start.
		p226_trigger = false;
	}

	private void OnEnable()
	{
		GameObject t_anim = GameObject.Find("p226_back_trigger");
		bta = t_anim.GetComponent<Animation>();
	}

	public void b_trig_back()
	{
		bta["p226_back_trigger_back"].normalizedTime = 0f;
		bta["p226_back_trigger_back"].speed = 1f;
		bta.CrossFade("p226_back_trigger_back");
	}

	public void b_trig_fwd()
	{
		// Starting at normalizedTime 1 with a negative speed plays the same clip backwards from
		// its end, back to the rest pose.
		bta["p226_back_trigger_back"].normalizedTime = 1f;
		bta["p226_back_trigger_back"].speed = -1f;
		bta.CrossFade("p226_back_trigger_back");
	}

	public void b_trig_fwdX4()
	{
		bta["p226_back_trigger_back"].normalizedTime = 1f;
		bta["p226_back_trigger_back"].speed = -4f;
		bta.CrossFade("p226_back_trigger_back");
	}

	private void OnMouseDown()
	{
		GameObject t_aud = GameObject.Find("p226_back_trigger");
		AudioSource aud = t_aud.GetComponent<AudioSource>();
		if (!p226_reload_script.p226_reloaded)
		{
			if (!p226_trigger)
			{
				p226_trigger = true;
				b_trig_back();
				aud.PlayOneShot(GUN_COCK);
			}
			else if (p226_trigger)
			{
				p226_trigger = false;
				b_trig_fwd();
				aud.PlayOneShot(GUN_COCK);
			}
		}
	}
}
