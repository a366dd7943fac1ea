using System.Collections;
using UnityEngine;

/// <summary>
/// Slide. p238_reloaded means the slide is held back. p238_OnceReloaded means a round is chambered.
/// </summary>
public class p238_reload_script : MonoBehaviour
{
	private void OnEnable()
	{
		GameObject gameObject = GameObject.Find("p238_028_reload_part");
		this.rla = gameObject.GetComponent<Animation>();
		GameObject gameObject2 = GameObject.Find("p238_028_reload_part");
		this.rls = gameObject2.GetComponent<AudioSource>();
		this.MetakEff = GameObject.Find("Meci");
		this.DummyBullet = GameObject.Find("Metak11");
		// The dummy bullet sprite stays hidden until a round is chambered.
		this.DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}

	private void Start()
	{
		// OnEnable runs before Start, so rls is already set for the pitch change.
		p238_reload_script.p238_reloaded = false;
		p238_reload_script.p238_OnceReloaded = false;
		this.rls.pitch = 0.85f;
	}

	public void rel_part_back()
	{
		this.rla["p238_reload_part_back"].normalizedTime = 0f;
		this.rla["p238_reload_part_back"].speed = 1f;
		this.rla.CrossFade("p238_reload_part_back");
	}

	/// <summary>
	/// Forward is the back clip reversed from its end.
	/// </summary>
	public void rel_part_fwd()
	{
		this.rla["p238_reload_part_back"].normalizedTime = 1f;
		this.rla["p238_reload_part_back"].speed = -1f;
		this.rla.CrossFade("p238_reload_part_back");
	}

	public void zvuk_repetira()
	{
		this.rls.PlayOneShot(this.Gun_Reload_Fwd);
	}

	/// <summary>
	/// Four times speed for the slide kick when the gun fires.
	/// </summary>
	public void rel_part_backX4()
	{
		this.rla["p238_reload_part_back"].normalizedTime = 0f;
		this.rla["p238_reload_part_back"].speed = 4f;
		this.rla.CrossFade("p238_reload_part_back");
	}

	private void MetakAnim()
	{
		this.MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}

	private void OnMouseDown()
	{
		if (!p238_reload_script.p238_reloaded)
		{
			shakeRotate.rotateFloat = 0.2f;
			shakeRotate.rotate = 2f;
		}
		// Racking with a round chambered ejects it. The dummy bullet shows, WaitCaure turns it
		// into a particle, and the count drops by one. The hammer is cocked if it was down.
		if (p238_reload_script.p238_OnceReloaded && p238_bullets.Bullets >= 1)
		{
			this.rel_part_back();
			this.rls.PlayOneShot(this.Gun_Reload_Back);
			this.DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			p238_reload_script.p238_reloaded = true;
			base.StartCoroutine("WaitCaure");
			GameObject gameObject = GameObject.Find("p238_gui_bullets");
			p238_bullets p238_bullets = (p238_bullets)gameObject.GetComponent(typeof(p238_bullets));
			p238_bullets.dec_bulets_p238();
			base.StartCoroutine(this.Bullets());
			if (!p238_back_trigger.p238_trigger)
			{
				GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
				p238_back_trigger.p238_trigger = true;
			}
		}
		// The block above sets p238_reloaded, so this part runs only when no round was ejected.
		if (!p238_reload_script.p238_reloaded)
		{
			this.rel_part_back();
			if (!p238_back_trigger.p238_trigger)
			{
				GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
				p238_back_trigger.p238_trigger = true;
			}
			this.rls.PlayOneShot(this.Gun_Reload_Back);
			p238_reload_script.p238_reloaded = true;
			// A first round is chambered only while the magazine is inserted.
			if (!p238_reload_script.p238_OnceReloaded && p238_clip_script.p238_click)
			{
				p238_reload_script.p238_reloaded = true;
				p238_reload_script.p238_OnceReloaded = true;
				this.rel_part_back();
				this.rls.PlayOneShot(this.Gun_Reload_Back);
				if (!p238_back_trigger.p238_trigger)
				{
					GameObject.Find("p238_028_back_trigger").SendMessage("b_trig_back");
					p238_back_trigger.p238_trigger = true;
				}
			}
		}
		// The slide returns at once and marks a round chambered. This happens when nothing was
		// chambered yet and rounds are counted.
		if (!p238_reload_script.p238_OnceReloaded && p238_bullets.Bullets >= 1 && p238_reload_script.p238_reloaded)
		{
			this.rel_part_fwd();
			this.rls.PlayOneShot(this.Gun_Reload_Fwd);
			p238_reload_script.p238_reloaded = false;
			p238_reload_script.p238_OnceReloaded = true;
			if (p238_bullets.Bullets < 1)
			{
				this.DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				this.DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Releasing always lets the slide go forward. The dummy bullet stays visible only while rounds
	/// remain.
	/// </summary>
	private void OnMouseUp()
	{
		shakeRotate.rotateFloat = 0.11f;
		shakeRotate.rotate = 0f;
		this.DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		if (p238_reload_script.p238_reloaded)
		{
			this.rel_part_fwd();
			this.rls.PlayOneShot(this.Gun_Reload_Fwd);
			p238_reload_script.p238_reloaded = false;
		}
		if (p238_reload_script.p238_reloaded && p238_bullets.Bullets >= 1)
		{
			p238_reload_script.p238_reloaded = false;
			this.rls.PlayOneShot(this.Gun_Reload_Fwd);
		}
		if (p238_bullets.Bullets < 1)
		{
			this.DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			this.DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	private IEnumerator WaitCaure()
	{
		// The 0.12 s wait lets the slide travel before the round is swapped for the particle.
		yield return new WaitForSeconds(0.12f);
		this.DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		this.MetakAnim();
		yield return new WaitForSeconds(0.1f);
		if (p238_reload_script.p238_OnceReloaded)
		{
			if (p238_bullets.Bullets < 1)
			{
				this.DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				this.DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		yield break;
	}

	private IEnumerator Bullets()
	{
		// The falling sound lags the ejection by 0.9 s.
		yield return new WaitForSeconds(0.9f);
		this.rls.PlayOneShot(this.Bullets_falls);
		yield break;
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
