/*
 * Fires the rifle while the mouse is held on the trigger object, reading mode, reload, clip and
 * round state from lock_script, reload_script, clip_script and bulletSS. OnMouseOver runs at most
 * once per fireRate; its first pass of a press pulls the trigger and plays Locked for each blocked
 * condition, then it calls Pucaj once per press in semi or round mode, or on every pass in auto.
 * Pucaj fires only when unlocked, reloaded and with a round left, driving smoke, shell, recoil and
 * rel_panel effects, incrementing trigger_script_556.P and decrementing bulletSS through
 * gui_bullets.
 */
using UnityEngine;
using System.Collections;

public class trigger_script_g36c : MonoBehaviour {

	public AudioClip GunShot;
	public AudioClip Shells_falls;
	public AudioClip Locked;

	private Animation anim;
	private AudioSource aud;
	private GameObject hg_go;
	private Animation bta;
	private GameObject m16_go;
	private Animation anim2;

	private GameObject SmokeEff;
	private GameObject SmokeC;
	private GameObject CauraEff;
	private GameObject DummyShell;

	//Gun Settings Field
	public float fireRate = 0.15f;

	private float nextFire;
	/// <summary>
	/// Static, shared with every instance; set on the first pass of a press and cleared in
	/// OnMouseUp.
	/// </summary>
	private static bool pressed = false;

	//HG & BT screen
	public static bool trig_clicked = false;
	//end HG screen

	//CLIP_num CODE
	public static int P;
	//END CLIP_num CODE	
	
	private bool opalio_cekaj = false;
	
	private int bFired = 0;

	private void OnEnable(){
		
		hg_go = GameObject.Find ("MasterParent");
		bta = hg_go.GetComponent<Animation>();

		var s_trigger = GameObject.Find ("trigger");
		anim = s_trigger.GetComponent<Animation> ();

		var s_trigger_source = GameObject.Find ("trigger");
		aud = s_trigger_source.GetComponent<AudioSource> ();

		var s_anim_rel = GameObject.Find ("rel_panel");
		anim2 = s_anim_rel.GetComponent<Animation> ();

		//FIRST PERSON EFF
		SmokeEff = GameObject.Find ("Smoke");
		SmokeC = GameObject.Find ("SmokeC");
		CauraEff = GameObject.Find ("Caure");
		DummyShell = GameObject.Find ("Caura11");
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;	
	}

	/// <summary>
	/// Zeroes the counter on trigger_script_556, which this script also increments, so both weapons
	/// share one count.
	/// </summary>
	void Start () {
		//HG & BT SCREEN
		trig_clicked = false;
		opalio_cekaj = false;
		//END HG & BT SCREEN

		//CLIP_num CODE
		trigger_script_556.P = 0;
		//END CLIP_num CODE
		
		bFired = 0;
	}

	private void trigger_back(){
		anim ["trigger_back"].normalizedTime = 0.0f;
		anim ["trigger_back"].speed = 2f;
		anim.CrossFade ("trigger_back");
	}

	private void trigger_fwd(){
		anim ["trigger_back"].normalizedTime = 1.0f;
		anim ["trigger_back"].speed = -2f;
		anim.CrossFade ("trigger_back");
	}

	/// <summary>
	/// Set by the first shot of a press in semi or round mode and cleared in OnMouseUp, so those
	/// modes fire once per press.
	/// </summary>
	private bool opalio_single_ne_pucaj_vise = false;

	/// <summary>
	/// Each shot emits five particles here and three more from SmokeC.
	/// </summary>
	void SmokeAnim(){
		SmokeEff.GetComponent<ParticleSystem>().Emit(5);
	}

	void SmokeCAnim(){
		SmokeC.GetComponent<ParticleSystem>().Emit(3);
	}
	
	void OnMouseOver(){
		if(Input.GetButton("Fire1") && Time.time > nextFire ){
			
			nextFire = Time.time + fireRate;
			
			//function which triggers clicking
			if(pressed == false){
				trigger_back ();
				pressed = true;
				
				// Each blocked condition plays Locked separately, so two at once play it twice.
				if (reload_script.OnceReloaded == false) {
					aud.PlayOneShot (Locked);
				}

				if (clip_script.clip == false) {
					aud.PlayOneShot (Locked);
				}

				if (bulletSS.Bullets == 0) {
					aud.PlayOneShot (Locked);
				}

				if (lock_script.lock_locked == true) {
					aud.PlayOneShot (Locked);
				}
				
			}
			
			// In semi or round mode only the first pass of a press fires; holding Fire1 in auto
			// fires every 0.15 s, about 6.7 shots per second.
			if(lock_script.lock_semi == true || lock_script.lock_round == true){
				if(opalio_single_ne_pucaj_vise == false){
					opalio_single_ne_pucaj_vise = true;
					Pucaj();
				}
			}else if(lock_script.lock_auto == true || lock_script.lock_semi == true || lock_script.lock_round == true){
				Pucaj();
			}
			
		}//end if in time

	}//end mUseOver

	void Pucaj(){		

		if(opalio_cekaj){return;}
		opalio_cekaj = true;

		if(lock_script.lock_locked == false && reload_script.OnceReloaded == true && bulletSS.Bullets >= 1){

			anim.Play("trigger_back");

			bFired++;
			transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();

			// Smoke plays on the last round only after more than 23 shots since the last reset.
			if(bulletSS.Bullets == 1 && bFired > 23) {
				transform.parent.transform.Find("SmokeF").GetComponent<ParticleSystem>().Play();
				bFired = 0;
			}

			//ANIMATE
			SmokeAnim();
			SmokeCAnim();

			try {
				_initScript_globalVar.a_PucajnEfekti();
			}catch(System.Exception){}

			DummyShell.GetComponent<SpriteRenderer> ().enabled = true;	

			//SOUND
			aud.clip = GunShot;
			// Play restarts the clip, so a new shot cuts off the previous shot sound.
			aud.Play();

			//SHELLS ANIMS
			StartCoroutine (Shells());

			//CLIP_num CODE
			trigger_script_556.P++;
			//END CLIP_num CODE

		    StartCoroutine("WaitShells");
			StartCoroutine(WaitAnim());

			//FIRST PERSON BULLET STAV - CLIP
			GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = false;
			
			//FIRST PERSON REL_PANEL
			anim2["rel_panel"].normalizedTime = 0.0f;
			// rel_panel runs forward at 5x here, and WaitShells plays it back from its end at -2x
			// 0.03 s later.
			anim2["rel_panel"].speed = 5f;
			anim2.CrossFade("rel_panel");

			//DECREASE BULLETS
			GameObject s_bullets_parent = GameObject.Find("gui_bullets");
			bulletSS bullets = (bulletSS)s_bullets_parent.GetComponent(typeof(bulletSS));
			bullets.dec_bulets();

		}//end if
		
		opalio_cekaj = false;
	}

	//SHELLS ANIMS
	void ShellsAnim(){
	  CauraEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	void OnMouseUp(){
    //FIRST PERSON BULLET STAV - CLIP
		if(bulletSS.Bullets > 0){
	       // Metak11, hidden by each shot, reappears only while rounds remain.
	       GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = true;	
	    }
		trigger_fwd();
		
		//function which triggers clicking
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
		if(lock_script.lock_semi == true || lock_script.lock_auto == true || lock_script.lock_round == true){
			trigger_fwd();
		}
	}
		
	private IEnumerator WaitShells(){
		yield return new WaitForSeconds(0.03f);
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;	
		ShellsAnim ();

		//FIRST PERSON REL_PANEL
		anim2["rel_panel"].normalizedTime = 1.0f;
		anim2["rel_panel"].speed = -2f;
		anim2.CrossFade("rel_panel");
	}

	private IEnumerator WaitAnim(){

		//BACK ANIM
		bta["HK_G36C_recoil"].normalizedTime = 0f;
		// Recoil plays forward at 2.1x, then after 0.09 s runs back from its end at normal speed.
		bta["HK_G36C_recoil"].speed = 2.1f;
		bta.Play("HK_G36C_recoil");

		yield return new WaitForSeconds(0.09f);

		//FOW ANIM
		bta["HK_G36C_recoil"].normalizedTime = 1f;
		bta["HK_G36C_recoil"].speed = -1f;
		bta.Play("HK_G36C_recoil");
	}

	//SHELLS ANIMS
	private IEnumerator Shells(){
		// Started per shot, so fast fire overlaps several delayed shell sounds.
		yield return new WaitForSeconds(1.3f);
	    aud.PlayOneShot (Shells_falls);
	}
}
