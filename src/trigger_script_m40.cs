/*
 * Drives the M40's trigger. While the primary button is held over this object, it fires at most
 * once per fireRate seconds if the lock state, reload flag and round count allow it. A shot plays
 * trigger, muzzle, sound, recoil, bolt panel and shell effects, some of them staged through timed
 * coroutines. It also takes one round off bullets_m40 through the gui_bullets object. Releasing
 * the button returns the trigger and resets the press flag, so the next press clicks again.
 * OnEnable must find MasterParent, rel_panel, trigger, Caure and Caura11 in the scene before any
 * of this runs.
 */
using UnityEngine;
using System.Collections;

public class trigger_script_m40 : MonoBehaviour
{

	/// <summary>
	/// Static, so one press state is shared by every instance of this class.
	/// </summary>
	private static bool pressed = false;
	private float nextFire = 0.0F;
	public float fireRate = 0.12F;
	private bool opalio_cekaj = false;
	private bool opalio_single_ne_pucaj_vise = false;
	public AudioClip GunShot;
	public AudioClip Shells_falls;
	public AudioClip Locked;
	private GameObject trigger_aud_go;
	private GameObject trigger_anim_go;
	private GameObject rel_panel_go;
	private Animation anim;
	private AudioSource aud;
	public static bool trig_clicked = false;
	private GameObject hg_go;
	private Animation bta;
	private Animation anim2;
	private GameObject CauraEff;
	private GameObject DummyShell;
	private Transform player;


	/// <summary>
	/// Counts shots fired; reset to 0 in Start.
	/// </summary>
	public static int P;
	/// <summary>
	/// Shots counted since the last end-of-magazine smoke puff.
	/// </summary>
	int bFired;
	
	
	
	
	void OnEnable ()
	{

		hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();  
		
		
		
		rel_panel_go = GameObject.Find("rel_panel");
		anim2 = rel_panel_go.GetComponent<Animation>();   
		
		trigger_anim_go = GameObject.Find("trigger");
		anim = trigger_anim_go.GetComponent<Animation>();   
		trigger_aud_go = GameObject.Find("trigger");
		aud = trigger_aud_go.GetComponent<AudioSource>();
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
		// With the default fireRate of 0.12 this allows roughly eight shots per second while the
		// button is held.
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

			// Pucaj is reached only in auto or locked mode; in locked mode its own check then
			// stops the shot.
			if (lock_script_556.lock_auto || lock_script_556.lock_locked)
			{Pucaj ();}
		}
	}

	void Pucaj()
	{
		// Blocks a nested call while this one is running; the flag is cleared at the end.
		if (opalio_cekaj){ return;} else {opalio_cekaj = true;}
		if (!lock_script_556.lock_locked && reload_script_m40.OnceReloaded && bullets_m40.Bullets >= 1) 
		{  

			anim.Play("trigger_back"); 

			bFired++;
			(transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>()).Play();

			// Smoke plays on the last round only when more than 22 shots have been counted since
			// the last puff. For example, the 23rd counted shot, fired on the final round, plays
			// it and resets the count.
			if (bullets_m40.Bullets == 1&&bFired >22)
			{(transform.parent.transform.Find("SmokeF").GetComponent<ParticleSystem>()).Play();
				bFired = 0;}

			// Any exception from the shared effects call is swallowed, so the rest of the shot
			// still plays.
			try 
			{_initScript_globalVar.a_PucajnEfekti();
			}
			catch (System.Exception e){}



			// The visible round sprite is hidden and the dummy shell shown; WaitShells hides the
			// shell again 0.033 s later.
			GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = false;
			DummyShell.GetComponent<SpriteRenderer>().enabled = true;
			
			aud.clip = GunShot;
			aud.pitch = 1.2f;
			aud.Play ();

			StartCoroutine(Shells ());
		
			StartCoroutine("WaitShells");
			StartCoroutine("WaitAnim");
			
			anim2["rel_panel"].normalizedTime = 0;
			anim2["rel_panel"].speed = 4.4f;
			anim2.CrossFade("rel_panel");

			P++;

			GameObject g = GameObject.Find("gui_bullets");
			bullets_m40 bs = (bullets_m40)g.GetComponent(typeof(bullets_m40));
			bs.dec_bulets ();
		}

		if (!pressed)
		{	pressed = true;
			
			//ako je bilo sta od ostalog sa ovim u if je onda tas anim nazad
			
			if (!reload_script_m40.OnceReloaded) { trigger_back(); aud.PlayOneShot (Locked);}
			if (!clip_script_m40.clip) { trigger_back(); aud.PlayOneShot (Locked);}
			if (bullets_m40.Bullets == 0) { trigger_back(); aud.PlayOneShot (Locked);}
		}



		opalio_cekaj = false;
		
	}
	

	void OnMouseUp ()
	{  
		

		// The round sprite reappears only if a round is left.
		if (bullets_m40.Bullets > 0) GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = true;
		
		trigger_fwd();
		pressed = false; opalio_single_ne_pucaj_vise = false;
		
		if (lock_script_556.lock_auto||lock_script_556.lock_locked)
		{
			trigger_fwd();
		}
		
	}

	void ShellsAnim ()
	{ CauraEff.GetComponent<ParticleSystem> ().Emit (1);
	}

	IEnumerator WaitShells()
	{yield return new WaitForSeconds (0.033f);
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;

		ShellsAnim();

		anim2["rel_panel"].normalizedTime = 1;
		anim2["rel_panel"].speed = -2f;
		anim2.CrossFade("rel_panel");
	}

	IEnumerator WaitAnim()
	{
		bta["M40_Smajser_recoil"].normalizedTime = 0;
		bta["M40_Smajser_recoil"].speed = 2.3f;
		bta.Play("M40_Smajser_recoil");
		
		yield return new WaitForSeconds (0.07f);

		bta["M40_Smajser_recoil"].normalizedTime = 1;
		bta["M40_Smajser_recoil"].speed = -1.2f;
		bta.Play("M40_Smajser_recoil");


	}

	IEnumerator Caure()
	{
		player = GameObject.Find("Caure").transform;
		GameObject go2 = (GameObject) Instantiate(Resources.Load("Prefab/ShellAnimHold"), player.transform.position, Quaternion.identity);
		
		go2.transform.parent = player;
		go2.transform.localScale = new Vector3(1,1,1);

		
		Animation sr3 = player.GetComponent<Animation>();
		// The integer Random.Range excludes its upper bound, so caura is 1 to 5.
		int caura = UnityEngine.Random.Range(1,6);  // min i max EXCLUSIVE zadnji broj
		switch (caura)
		{case 1: sr3.Play("m16_shell_anim_1"); break;
			case 2: sr3.Play("m16_shell_anim_2"); break;
			case 3: sr3.Play("m16_shell_anim_3"); break;
			case 4: sr3.Play("m16_shell_anim_4"); break;
			case 5: sr3.Play("m16_shell_anim_5"); break;
			default: sr3.Play("m16_shell_anim_5"); break;}
		yield return new WaitForSeconds (0.01f);
	}

	IEnumerator Shells()
	{yield return new WaitForSeconds (1.3f);

		aud.PlayOneShot (Shells_falls);
		
	}
	
	
	
	
	
}
