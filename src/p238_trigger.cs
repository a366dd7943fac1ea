/*
 * Fires while the mouse is over the trigger object and Fire1 is held, polled at most once per
 * fireRate seconds. On the first poll of a press, the click sound Locked plays for each unmet
 * condition. Pucaj fires one shot per press because p238_click blocks it until OnMouseUp. A shot
 * decrements the count, adds 1 to P, kicks MasterParent with a recoil clip and cycles the reload
 * and back-trigger parts through SendMessage. Timed coroutines then eject a shell, return the
 * slide and play sounds.
 */
using System;
using System.Collections;
using UnityEngine;

public class p238_trigger : MonoBehaviour
{
	/// <summary>
	/// This is a separate flag from p238_clip_script.p238_click. Here it means a shot was fired
	/// during the current press.
	/// </summary>
	public static bool p238_click = false;

	private bool pressed;

	public AudioClip GUN_FIRE;

	public AudioClip Shells_falls;

	public AudioClip Locked;

	private float nextFire;

	public float fireRate = 0.15f;

	private bool opalio_cekaj;

	private bool opalio_single_ne_pucaj_vise;

	private Animation tga;

	private AudioSource tgs;

	private Animation bta;

	private GameObject hg_go;

	private GameObject CauraEff;

	private GameObject DummyShell;

	/// <summary>
	/// Counts shots. p238_clip_script compares it with twice max_bullets and resets it.
	/// </summary>
	public static int P;

	private void Start()
	{
		p238_click = false;
		pressed = false;
		P = 0;
	}

	private void OnEnable()
	{
		GameObject master_parent = GameObject.Find("MasterParent");
		bta = master_parent.GetComponent<Animation>();
		GameObject t_aud = GameObject.Find("p238_028_trigger");
		tgs = t_aud.GetComponent<AudioSource>();
		GameObject t_anim = GameObject.Find("p238_028_trigger");
		tga = t_anim.GetComponent<Animation>();
		CauraEff = GameObject.Find("Caure");
		DummyShell = GameObject.Find("Caura11");
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
	}

	private void OnMouseOver()
	{
		// With fireRate 0.15, a poll at time 2.0 sets nextFire to 2.15, so held input is checked
		// again only after that.
		if (Input.GetButton("Fire1") && Time.time > nextFire)
		{
			nextFire = Time.time + fireRate;
			if (!pressed)
			{
				pressed = true;
				if (p238_back_trigger.p238_trigger && !p238_reload_script.p238_reloaded)
				{
					GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_fwdX4");
					p238_back_trigger.p238_trigger = false;
				}
				// These checks are independent. With no clip and no rounds, three of them can
				// match, and Locked plays once for each match in the same press.
				if (!p238_reload_script.p238_OnceReloaded)
				{
					trigger_back();
					tgs.PlayOneShot(Locked);
				}
				if (p238_lock_script.p238_locked)
				{
					trigger_back();
					tgs.PlayOneShot(Locked);
				}
				if (!p238_clip_script.p238_click)
				{
					trigger_back();
					tgs.PlayOneShot(Locked);
				}
				if (p238_bullets.Bullets == 0)
				{
					trigger_back();
					tgs.PlayOneShot(Locked);
				}
			}
			// Pucaj rejects the locked case itself, so only p238_fire can lead to a shot.
			if (p238_lock_script.p238_fire || p238_lock_script.p238_locked)
			{
				Pucaj();
			}
		}
	}

	private void trigger_back()
	{
		tga["p238_trigger_back"].normalizedTime = 0f;
		tga["p238_trigger_back"].speed = 1.4f;
		tga.CrossFade("p238_trigger_back");
	}

	private void trigger_fwd()
	{
		tga["p238_trigger_back"].normalizedTime = 1f;
		tga["p238_trigger_back"].speed = -1.4f;
		tga.CrossFade("p238_trigger_back");
	}

	private void Pucaj()
	{
		if (opalio_cekaj)
		{
			return;
		}
		opalio_cekaj = true;
		if (!p238_click && !p238_lock_script.p238_locked && p238_reload_script.p238_OnceReloaded && p238_bullets.Bullets >= 1)
		{
			transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
			// Any exception from the shot effects is swallowed so the shot still completes.
			try
			{
				_initScript_globalVar.a_PucajnEfekti();
			}
			catch (Exception)
			{
			}
			DummyShell.GetComponent<SpriteRenderer>().enabled = true;
			P++;
			trigger_back();
			tgs.PlayOneShot(GUN_FIRE);
			p238_click = true;
			StartCoroutine(Shells());
			StartCoroutine("WaitShells");
			StartCoroutine(WaitAnim());
			GameObject.Find("p238_028_reload_part").SendMessage("rel_part_backX4");
			GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = false;
			// Before the decrement below, a count of 1 means this is the last round. The slide is
			// then left back with p238_reloaded set, and WaitShells skips returning it because the
			// count will be 0 by then.
			if (p238_bullets.Bullets == 1 && !main_init._unlimitAmmo)
			{
				GameObject.Find("p238_028_reload_part").SendMessage("rel_part_backX4");
				p238_reload_script.p238_reloaded = true;
			}
			GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_fwdX4");
			GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
			// Marks the back trigger as back, so its next click runs b_trig_fwd.
			p238_back_trigger.p238_trigger = true;
			GameObject gui_bullets = GameObject.Find("p238_gui_bullets");
			p238_bullets bullets = (p238_bullets)gui_bullets.GetComponent(typeof(p238_bullets));
			bullets.dec_bulets_p238();
		}
		opalio_cekaj = false;
	}

	private void OnMouseUp()
	{
		// The dummy round becomes visible again only while rounds remain after a completed pull.
		if (p238_bullets.Bullets > 0 && p238_reload_script.p238_OnceReloaded)
		{
			GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = true;
		}
		// Clearing pressed and p238_click re-arms both the Locked checks and Pucaj for the next
		// press.
		pressed = false;
		trigger_fwd();
		if (p238_click)
		{
			p238_click = false;
			trigger_fwd();
		}
	}

	private void ShellsAnim()
	{
		CauraEff.GetComponent<ParticleSystem>().Emit(1);
	}

	/// <summary>
	/// After 0.033 s the dummy shell is swapped for a Caure particle. If rounds remain, the slide
	/// returns, and a cocking sound plays 0.05 s later.
	/// </summary>
	private IEnumerator WaitShells()
	{
		yield return new WaitForSeconds(0.033f);
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
		ShellsAnim();
		if (p238_bullets.Bullets == 0)
		{
			yield break;
		}
		GameObject.Find("p238_028_reload_part").SendMessage("rel_part_fwd");
		yield return new WaitForSeconds(0.05f);
		GameObject.Find("p238_028_reload_part").SendMessage("zvuk_repetira");
	}

	/// <summary>
	/// Plays the recoil clip on MasterParent forward at speed 4, then after 0.07 s in reverse at
	/// -1.8 to settle back.
	/// </summary>
	private IEnumerator WaitAnim()
	{
		bta["m1911_recoil_back"].normalizedTime = 0f;
		bta["m1911_recoil_back"].speed = 4f;
		bta.Play("m1911_recoil_back");
		yield return new WaitForSeconds(0.07f);
		bta["m1911_recoil_back"].normalizedTime = 1f;
		bta["m1911_recoil_back"].speed = -1.8f;
		bta.Play("m1911_recoil_back");
	}

	private IEnumerator Shells()
	{
		yield return new WaitForSeconds(1.1f);
		tgs.PlayOneShot(Shells_falls);
	}
}
