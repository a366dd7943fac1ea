/*
 * Drives the part on p238_028_reload_part: pressing plays p238_reload_part_back forward and
 * releasing plays it in reverse, each with a sound. The static p238_reloaded marks the part as
 * held back. p238_OnceReloaded marks that a pull has completed with a clip in or a round counted.
 * Both flags are read and written by p238_trigger and p238_clip_script. A pull while
 * p238_OnceReloaded is set and rounds remain removes one round: the count drops, the Metak11
 * sprite flashes, Meci emits a particle, and a falling sound follows.
 */
using System.Collections;
using UnityEngine;

public class p238_reload_script : MonoBehaviour
{
	private void OnEnable()
	{
		GameObject t_anim = GameObject.Find("p238_028_reload_part");
		rla = t_anim.GetComponent<Animation>();
		GameObject t_aud = GameObject.Find("p238_028_reload_part");
		rls = t_aud.GetComponent<AudioSource>();
		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find("Metak11");
		// The dummy round sprite starts hidden. Only the press, release and WaitCaure paths show
		// it again, and only when the count is at least 1.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}

	private void Start()
	{
		// These statics would otherwise carry over from an earlier scene.
		p238_reloaded = false;
		p238_OnceReloaded = false;
		rls.pitch = 0.85f;
	}

	public void rel_part_back()
	{
		rla["p238_reload_part_back"].normalizedTime = 0f;
		rla["p238_reload_part_back"].speed = 1f;
		rla.CrossFade("p238_reload_part_back");
	}

	public void rel_part_fwd()
	{
		rla["p238_reload_part_back"].normalizedTime = 1f;
		rla["p238_reload_part_back"].speed = -1f;
		rla.CrossFade("p238_reload_part_back");
	}

	public void zvuk_repetira()
	{
		rls.PlayOneShot(Gun_Reload_Fwd);
	}

	/// <summary>
	/// Called by p238_trigger after each shot through SendMessage, so the slide-back runs at four
	/// times speed.
	/// </summary>
	public void rel_part_backX4()
	{
		rla["p238_reload_part_back"].normalizedTime = 0f;
		rla["p238_reload_part_back"].speed = 4f;
		rla.CrossFade("p238_reload_part_back");
	}

	private void MetakAnim()
	{
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}

	private void OnMouseDown()
	{
		// The shake is applied only when the part is not already held back.
		if (!p238_reloaded)
		{
			shakeRotate.rotateFloat = 0.2f;
			shakeRotate.rotate = 2f;
		}
		// When this block runs it sets p238_reloaded, so the next two blocks are skipped for this
		// press.
		if (p238_OnceReloaded && p238_bullets.Bullets >= 1)
		{
			rel_part_back();
			rls.PlayOneShot(Gun_Reload_Back);
			DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			p238_reloaded = true;
			StartCoroutine("WaitCaure");
			GameObject gui_bullets = GameObject.Find("p238_gui_bullets");
			p238_bullets bullets = (p238_bullets)gui_bullets.GetComponent(typeof(p238_bullets));
			bullets.dec_bulets_p238();
			StartCoroutine(Bullets());
			if (!p238_back_trigger.p238_trigger)
			{
				GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
				p238_back_trigger.p238_trigger = true;
			}
		}
		// With p238_OnceReloaded false and the clip in (p238_clip_script.p238_click), the inner
		// block sets p238_OnceReloaded. That makes the block below fail its first test.
		if (!p238_reloaded)
		{
			rel_part_back();
			if (!p238_back_trigger.p238_trigger)
			{
				GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
				p238_back_trigger.p238_trigger = true;
			}
			rls.PlayOneShot(Gun_Reload_Back);
			p238_reloaded = true;
			if (!p238_OnceReloaded && p238_clip_script.p238_click)
			{
				p238_reloaded = true;
				p238_OnceReloaded = true;
				rel_part_back();
				rls.PlayOneShot(Gun_Reload_Back);
				if (!p238_back_trigger.p238_trigger)
				{
					GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
					p238_back_trigger.p238_trigger = true;
				}
			}
		}
		// This block is reached when the part went back with no clip in but the count is at least
		// 1. It returns the part at once and sets p238_OnceReloaded.
		if (!p238_OnceReloaded && p238_bullets.Bullets >= 1 && p238_reloaded)
		{
			rel_part_fwd();
			rls.PlayOneShot(Gun_Reload_Fwd);
			p238_reloaded = false;
			p238_OnceReloaded = true;
			if (p238_bullets.Bullets < 1)
			{
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}

	private void OnMouseUp()
	{
		shakeRotate.rotateFloat = 0.11f;
		shakeRotate.rotate = 0f;
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		// Releasing always returns the part if it was held back. This includes the case where
		// p238_trigger left it back after the last round.
		if (p238_reloaded)
		{
			rel_part_fwd();
			rls.PlayOneShot(Gun_Reload_Fwd);
			p238_reloaded = false;
		}
		if (p238_reloaded && p238_bullets.Bullets >= 1)
		{
			p238_reloaded = false;
			rls.PlayOneShot(Gun_Reload_Fwd);
		}
		// The dummy round stays visible while any round is counted, and hidden at 0.
		if (p238_bullets.Bullets < 1)
		{
			DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	/// <summary>
	/// The 0.12 s delay lets the slide-back start before the dummy round is hidden and replaced by
	/// a particle. The second check re-shows the dummy 0.1 s later only if a round is still
	/// counted.
	/// </summary>
	private IEnumerator WaitCaure()
	{
		yield return new WaitForSeconds(0.12f);
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		MetakAnim();
		yield return new WaitForSeconds(0.1f);
		if (p238_OnceReloaded)
		{
			if (p238_bullets.Bullets < 1)
			{
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}

	private IEnumerator Bullets()
	{
		yield return new WaitForSeconds(0.9f);
		rls.PlayOneShot(Bullets_falls);
	}

	public static bool p238_reloaded = false;

	public static bool p238_OnceReloaded;

	public AudioClip Gun_Reload_Back;

	public AudioClip Gun_Reload_Fwd;

	public AudioClip Locked;

	public AudioClip Bullets_falls;

	private Animation rla;

	private AudioSource rls;

	private GameObject MetakEff;

	private GameObject DummyBullet;
}
