/*
 * Fires the rifle while the mouse is held on the trigger object. OnMouseOver, throttled to one
 * pass per fireRate seconds, pulls the trigger and plays Locked for each blocked condition on the
 * first pass of a press, then calls Pucaj. Pucaj fires only when unlocked, reloaded and with a
 * round left: it plays effects and sounds, starts the shell and recoil coroutines, increments P
 * and decrements bullets_s556 through gui_bullets. OnMouseUp releases the trigger and clears
 * pressed so the next press starts fresh.
 */
using UnityEngine;
using System.Collections;

public class trigger_script_556 : MonoBehaviour {

	public AudioClip GunShot;
	public AudioClip Shells_falls;
	public AudioClip Locked;

	private Animation anim;
	private AudioSource aud;
	private GameObject hg_go;
	private Animation bta;

	private GameObject CauraEff;

	//FIRST PERSON EFF
	private GameObject DummyShell;

	//Gun Settings Field
	public float fireRate = 0.12f;

	private float nextFire;
	/// <summary>
	/// Static, so shared by all instances; true from the first firing pass of a press until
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

		CauraEff = GameObject.Find ("Caure");
		DummyShell = GameObject.Find ("Caura11");
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;	
	}

	void Start () {
		//HG & BT SCREEN
		trig_clicked = false;
		opalio_cekaj = false;
		//END HG & BT SCREEN

		//CLIP_num CODE
		P = 0;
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
	
	void OnMouseOver(){
	  // Time.time must pass nextFire, so holding Fire1 gives at most one pass per fireRate, about
	  // every 0.12 s, limited by frame rate.
	  if(Input.GetButton("Fire1") && Time.time > nextFire ){			
			
	  nextFire = Time.time + fireRate;
			
		if(pressed == false){
		  pressed = true;
          anim ["trigger_back"].normalizedTime = 0.0f;
		  anim ["trigger_back"].speed = 2f;
	      anim.CrossFade ("trigger_back");

		  // Each failing condition below plays Locked on its own, so two blocked conditions at
		  // once play it twice.
		  if(reload_script_556.OnceReloaded == false)
			{
					aud.PlayOneShot(Locked);
			}

	      if(lock_script_556.lock_locked == true) {
					aud.PlayOneShot(Locked);
			}

		  if(clip_script_556.clip == false) {
					aud.PlayOneShot(Locked);
		   }
		
		  if(bullets_s556.Bullets == 0) {
					aud.PlayOneShot(Locked);
		  }
		
		}//end if pressed

		  // Pucaj runs in either selector state, but it refuses to fire while lock_locked is set,
		  // so only the auto state produces shots.
		  if(lock_script_556.lock_auto == true || lock_script_556.lock_locked == true){
		   	Pucaj();
		  }

      }//end if in time

	}//end mUseOver

	void Pucaj(){
		if(opalio_cekaj){return;}
		opalio_cekaj = true;

		if(lock_script_556.lock_locked == false && reload_script_556.OnceReloaded == true && bullets_s556.Bullets >= 1){

			 anim.Play("trigger_back");

			 bFired++;
			 transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
			 // Smoke plays on the last round only if more than 22 shots have fired since the last
			 // reset, e.g. after emptying a full count of 30.
			 if(bullets_s556.Bullets == 1 && bFired > 22) {
				transform.parent.transform.Find("SmokeF").GetComponent<ParticleSystem>().Play();
				bFired = 0;
			 }

			//TGM SHOOT FX

			try {
				_initScript_globalVar.a_PucajnEfekti();
				
			}catch(System.Exception){}

			 //FIRST PERSON BULLET STAV - CLIP
			GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = false;

		     //DUMMY SHELL
		     DummyShell.GetComponent<SpriteRenderer> ().enabled = true;	

			 //SOUND
			 aud.clip = GunShot;
		     // Play restarts the source's clip, so each shot cuts off the previous shot sound,
		     // while Locked and Shells_falls use PlayOneShot and overlap.
		     aud.Play();

 		     //SHELLS ANIMS
		     StartCoroutine (Shells());

		     StartCoroutine("WaitShells");
			 StartCoroutine(WaitAnim());

			 // Sent now; WaitShells sends rel_part_fwd to the same object 0.038 s later.
			 GameObject.Find("rel_button").SendMessage("rel_part_backX4");

			//CLIP_num CODE
			 P++;
			//END CLIP_num CODE

			 GameObject s_bullets_parent = GameObject.Find("gui_bullets");
			 bullets_s556 bullets = (bullets_s556)s_bullets_parent.GetComponent(typeof(bullets_s556));
		     bullets.dec_bulets();

		}//end if


		if(!pressed){
	    pressed = true;
		if(reload_script_556.OnceReloaded == false) {
			        trigger_back();
					aud.PlayOneShot(Locked);
			}
	    if(clip_script_556.clip == false) {
			    trigger_back();
					aud.PlayOneShot(Locked);	
		}
		
		if(bullets_s556.Bullets == 0) {
			trigger_back();
			aud.PlayOneShot(Locked);
		}
		}


		opalio_cekaj = false;
	}

	//SHELLS ANIMS
	void ShellsAnim(){
	  CauraEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	void OnMouseUp(){
    //FIRST PERSON BULLET STAV - CLIP
	   if(bullets_s556.Bullets > 0){
	       // Shows Metak11 again, after Pucaj hid it, only while rounds remain.
	       GameObject.Find("Metak11").GetComponent<SpriteRenderer>().enabled = true;
		}
		
		// Runs the pull animation back from its end; clearing pressed below lets the next press
		// replay the pull and the Locked checks.
		trigger_fwd();
		
		//function which triggers clicking
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
		if(lock_script_556.lock_auto == true || lock_script_556.lock_locked == true){
			trigger_fwd();
		}
	}

	private bool opalio_single_ne_pucaj_vise = false;
		
	private IEnumerator WaitShells(){
	  yield return new WaitForSeconds(0.038f);
	  DummyShell.GetComponent<SpriteRenderer> ().enabled = false;	
	  ShellsAnim();
	  GameObject.Find("rel_button").SendMessage("rel_part_fwd");
	}

	private IEnumerator WaitAnim(){

		//BACK ANIM
		bta["Sig_556_recoil"].normalizedTime = 0.0f;
		// Recoil runs forward at 2.3x, then after 0.1 s plays back from its end at normal speed.
		bta["Sig_556_recoil"].speed = 2.3f;
		bta.Play("Sig_556_recoil");

		yield return new WaitForSeconds(0.1f);

		//FOW ANIM
		bta["Sig_556_recoil"].normalizedTime = 1.0f;
		bta["Sig_556_recoil"].speed = -1f;
		bta.Play("Sig_556_recoil");
	}

	//SHELLS ANIMS
	private IEnumerator Shells(){
		// Each shot starts its own coroutine, so rapid fire queues overlapping shell sounds 1.3 s
		// behind the shots.
		yield return new WaitForSeconds(1.3f);
	    aud.PlayOneShot (Shells_falls);
	}
}
