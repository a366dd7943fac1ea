/*
 * Drives the Thompson's trigger with no fire-mode check. Holding the primary button over this
 * object fires at most once per fireRate seconds while reload_script_tomp.OnceReloaded is set and
 * bulletStomp holds a round. Each shot plays trigger, muzzle, sound and effects, runs recoil and
 * bolt animations through coroutines, and decrements bulletStomp via gui_bullets. Releasing the
 * button returns the trigger and clears the static press flag.
 */
using UnityEngine;
using System.Collections;

public class trigger_script_tomp : MonoBehaviour
{
	
	/// <summary>
	/// Static, so the press state is shared by all instances; the first press of a hold plays the
	/// Locked click.
	/// </summary>
	private static bool pressed = false;
	private float nextFire = 0.0F;
	public float fireRate = 0.12F;
	private bool opalio_cekaj = false;
	private bool opalio_single_ne_pucaj_vise = false;
	public AudioClip GunShot;
	public AudioClip Shells_falls;
	public AudioClip Locked;
	private Animation anim;
	private AudioSource aud;
	public static bool trig_clicked = false;
	private GameObject hg_go;
	private Animation bta;
	private Animation tomA;
	private Animation ak4;
	
	private GameObject CauraEff;
	private GameObject DummyShell;
	
	public static int P;
	int bFired;
	
	
	
	
	void OnEnable ()
	{
		
		hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();  
		
		
		
		GameObject g = GameObject.Find("rel_button");
		tomA = g.GetComponent<Animation>(); 
		
		GameObject g2 = GameObject.Find("trigger");
		anim = g2.GetComponent<Animation>();   
		GameObject g3 = GameObject.Find("trigger");
		aud = g3.GetComponent<AudioSource>();
		
		CauraEff = GameObject.Find ("Caure");
		DummyShell = GameObject.Find ("Caura11");
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void Start()
	{
		trig_clicked = false; 
		opalio_cekaj = false;
		P=0;
		bFired = 0;
	}
	
	void trigger_back()
	{
		anim["trigger_back"].normalizedTime = 0;
		anim["trigger_back"].speed = 2;
		anim.CrossFade("trigger_back");
	}
	
	void trigger_fwd()
	{
		anim["trigger_back"].normalizedTime = 1f;
		anim["trigger_back"].speed = -2f;
		anim.CrossFade("trigger_back");
	}
	
	
	void OnMouseOver ()
	{
		if (Input.GetButton ("Fire1") && Time.time > nextFire) 
		{
			nextFire = Time.time + fireRate;
			
			if (!pressed)
			{pressed = true;
				anim["trigger_back"].normalizedTime = 0;
				anim["trigger_back"].speed = 2;
				anim.CrossFade("trigger_back");
				
				aud.PlayOneShot (Locked);
			}
			
			// Every pass that clears the rate limit tries to shoot.
			Pucaj();
		}
	}
	
	void Pucaj()
	{
		
		
		if (opalio_cekaj){ return;} else {opalio_cekaj = true;}
		// bulletStomp clears OnceReloaded when the count reaches 0, so an empty magazine blocks
		// firing until the flag is set again.
		if (reload_script_tomp.OnceReloaded && bulletStomp.Bullets >= 1) 
		{  
			
			anim.Play("trigger_back"); 
			
			bFired++;
			
			(transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>()).Play();
			
			// Smoke on the final round needs more than 22 shots since the last puff; bFired then
			// restarts at 0.
			if (bulletStomp.Bullets == 1&&bFired >22)
			{(transform.parent.transform.Find("SmokeF").GetComponent<ParticleSystem>()).Play();
				bFired = 0;}
			
			try 
			{_initScript_globalVar.a_PucajnEfekti();
			}
			catch (System.Exception e){}
			
			
			GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = false;
			DummyShell.GetComponent<SpriteRenderer>().enabled = true;
			
			aud.clip = GunShot;
			aud.Play ();
			P++;
			
			// Each shot starts its own Shells, WaitAnim and WaitShells coroutines, so at full rate
			// several can overlap.
			StartCoroutine(Shells ());
			StartCoroutine(WaitAnim ());
			
			StartCoroutine("WaitShells");
			
			
			GameObject g = GameObject.Find("gui_bullets");
			bulletStomp bs = (bulletStomp)g.GetComponent(typeof(bulletStomp));
			bs.dec_bulets ();
		}
		
		if (!pressed)
		{	pressed = true;
			
			//ako je bilo sta od ostalog sa ovim u if je onda tas anim nazad
			
			if (!reload_script_tomp.OnceReloaded) { trigger_back(); aud.PlayOneShot (Locked);}
			if (!clip_script_tomp.clip) { trigger_back(); aud.PlayOneShot (Locked);}
			if (bulletStomp.Bullets == 0) { trigger_back(); aud.PlayOneShot (Locked);}
		}
		
		
		
		opalio_cekaj = false;					    
		
		
	}
	
	
	void OnMouseUp ()
	{  
		
		
		// The round sprite reappears only if a round is left.
		if (bulletStomp.Bullets > 0) GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = true;
		
		trigger_fwd();
		pressed = false; opalio_single_ne_pucaj_vise = false;
		
	}
	
	void ShellsAnim ()
	{ CauraEff.GetComponent<ParticleSystem> ().Emit (1);
	}
	
	/// <summary>
	/// The bolt part moves forward at 0.022 s. At about 0.052 s the dummy shell is hidden and one
	/// casing emitted. The part returns at about 0.122 s, just past the 0.12 s default fire
	/// interval.
	/// </summary>
	IEnumerator WaitShells()
	{yield return new WaitForSeconds (0.022f);
		
		tomA["rel_part_fwd"].normalizedTime = 0f;
		tomA["rel_part_fwd"].speed = 4f;
		tomA.CrossFade("rel_part_fwd");
		
		
		yield return new WaitForSeconds (0.03f);
		
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
		
		ShellsAnim();
		
		yield return new WaitForSeconds (0.07f);
		
		tomA["rel_part_fwd"].normalizedTime = 1f;
		tomA["rel_part_fwd"].speed = -1f;
		tomA.CrossFade("rel_part_fwd");
		
	}
	
	/// <summary>
	/// Recoil plays forward at speed 2.7, then after 0.08 s runs backward from its end at -0.9.
	/// </summary>
	IEnumerator WaitAnim()
	{
		
		bta["Tompson_recoil"].normalizedTime = 0;
		bta["Tompson_recoil"].speed = 2.7f;
		bta.Play("Tompson_recoil");
		
		yield return new WaitForSeconds (0.08f);                                   
		
		bta["Tompson_recoil"].normalizedTime = 1;
		bta["Tompson_recoil"].speed = -0.9f;
		bta.Play("Tompson_recoil");
		
		
	}
	
	IEnumerator Shells()
	{yield return new WaitForSeconds (1.3f);
		
		aud.PlayOneShot (Shells_falls);
		
	}
	
	
	
	
	
}
