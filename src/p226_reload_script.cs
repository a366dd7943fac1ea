/*
 * Drives the P226 slide by touch. A press pulls it back, tilts the view through shakeRotate's
 * statics, and cocks the hammer once through p226_back_trigger. When a round is already chambered,
 * the press also ejects it and lowers p226_bullets' count. A release runs the slide forward and
 * shows the dummy round only while one is chambered and rounds remain.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The P226 slide. p226_reloaded means the slide is held back, p226_OnceReloaded that a round is
/// chambered. Pulling it cocks the hammer, throws out a chambered round and chambers the next; with
/// no magazine script, a chambering needs only a round.
/// </summary>
public class p226_reload_script : MonoBehaviour
{
	public static bool p226_reloaded = false;
	public static bool p226_OnceReloaded;

	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Bullets_falls;

	private Animation rla;
	private AudioSource rls;
	private GameObject MetakEff;
	private GameObject DummyBullet;

	private void OnEnable()
	{
		GameObject part = GameObject.Find("p226_reload_part");
		rla = part.GetComponent<Animation>();
		rls = part.GetComponent<AudioSource>();
		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find("Metak11");
		// Stays hidden until a release finds a round chambered.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}

	private void Start()
	{
		p226_reloaded = false;
		p226_OnceReloaded = false;
	}

	public void rel_part_back()
	{
		rla["p226_reload_part_back"].normalizedTime = 0f;
		rla["p226_reload_part_back"].speed = 1f;
		rla.CrossFade("p226_reload_part_back");
	}

	public void rel_part_fwd()
	{
		rla["p226_reload_part_back"].normalizedTime = 1f;
		rla["p226_reload_part_back"].speed = -1f;
		rla.CrossFade("p226_reload_part_back");
	}

	private void OnMouseDown()
	{
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 2f;
		rel_part_back();
		rls.PlayOneShot(Gun_Reload_Back);
		p226_reloaded = true;
		if (!p226_back_trigger.p226_trigger)
		{
			GameObject.Find("p226_back_trigger").SendMessage("b_trig_back");
			p226_back_trigger.p226_trigger = true;
		}
		// The first pull after Start only chambers; later pulls eject the chambered round first.
		// With three rounds, pull one sets the chamber flag. Pull two starts the ejection and
		// calls the counter's dec_bulets_p226, and the check below then reads the count as that
		// call left it.
		if (p226_OnceReloaded && p226_bullets.Bullets_P226 >= 1)
		{
			StartCoroutine(WaitCaure());
			GameObject.Find("p226_gui_bullets").GetComponent<p226_bullets>().dec_bulets_p226();
		}
		if (p226_bullets.Bullets_P226 >= 1)
		{
			p226_OnceReloaded = true;
		}
	}

	private void OnMouseUp()
	{
		shakeRotate.rotateFloat = 0.11f;
		shakeRotate.rotate = 0f;
		if (p226_reloaded)
		{
			rel_part_fwd();
			rls.PlayOneShot(Gun_Reload_Fwd);
			p226_reloaded = false;
		}
		DummyBullet.GetComponent<SpriteRenderer>().enabled = p226_OnceReloaded && p226_bullets.Bullets_P226 >= 1;
	}

	/// <summary>
	/// The dummy round shows for 0.12 s, then one particle is emitted, and the fall sound plays
	/// 0.78 s later, 0.9 s after the pull.
	/// </summary>
	private IEnumerator WaitCaure()
	{
		DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.12f);
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
		yield return new WaitForSeconds(0.78f);
		rls.PlayOneShot(Bullets_falls);
	}
}
