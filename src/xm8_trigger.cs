/*
 * Fires the XM8 while the mouse button is held over the trigger: each tick allowed by fireRate
 * checks the fire mode flags on xm8_lock and calls Pucaj. Pucaj fires a round when the gun is off
 * safe, reloaded and has bullets, playing effects, sound and recoil, starting coroutines that
 * eject the shell and later play its falling sound, cycling the reload part by SendMessage and
 * decrementing the count on xm8_bullets; otherwise it plays a dry click. OnMouseUp returns the
 * trigger and re-arms single-shot modes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class xm8_trigger : MonoBehaviour {
	/// <summary>
	/// Static, so shared by all instances; set on the first tick of a press and cleared in
	/// OnMouseUp, it limits dry clicks to one press.
	/// </summary>
	static bool pressed;
	float nextFire = 0.00f;
	/// <summary>
	/// At 0.17 s, holding the button allows at most about 5.9 fire attempts per second.
	/// </summary>
	public float  	    fireRate   = 0.17f;
	
	public AudioClip GunShot;
	public AudioClip Shells_falls1;
	public AudioClip Locked;
	
	[HideInInspector] 	public static bool xm8_clicked = false;
	/// <summary>
	/// Blocks re-entry into Pucaj while it runs.
	/// </summary>
	bool opalio_cekaj = false;
	/// <summary>
	/// Set after a semi or round shot and cleared in OnMouseUp, so those modes fire once per press.
	/// </summary>
	bool opalio_single_ne_pucaj_vise = false;
	
	GameObject DummyShell; 
	private Animation tga;
	private Animation ak4;
	private AudioSource sr2;
	GameObject hg_go;
	private Animation bta;
	
	private GameObject SmokeEff;
	private GameObject SmokeC;
	
	private GameObject CauraEff;
	private GameObject Metak11;
	
	public static int P;
	int bFired;
	
	
	void Start() {
		xm8_clicked = false;
		
		pressed = false;
		P = 0;
		bFired = 0;
	}
	
	void OnEnable() {
		SmokeEff = GameObject.Find("Smoke");
		SmokeC = GameObject.Find("SmokeC");
		
		hg_go = GameObject.Find("MasterParent");
		bta = hg_go.GetComponent<Animation>();
		
		GameObject t_anim	= GameObject.Find ("xm8_027_trigger");
		GameObject t_aud	= GameObject.Find ("xm8_027_trigger");
		
		sr2	     			= t_aud.GetComponent<AudioSource>();
		tga 				= t_anim.GetComponent<Animation> ();
		
		CauraEff = GameObject.Find("Caure");
		Metak11 = GameObject.Find("Metak11");
		Metak11.GetComponent<SpriteRenderer>().enabled = false;
		
		DummyShell = GameObject.Find("Caura11"); 
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	private void SmokeAnim() {
		SmokeEff.GetComponent<ParticleSystem>().Emit(5);
	}
	
	private void SmokeCAnim() {
		SmokeC.GetComponent<ParticleSystem>().Emit(3);
	}
	
	private void trigger_back() {
		tga["xm8_trigger_back"].normalizedTime = 0.0f;
		tga["xm8_trigger_back"].speed = 1.0f;
		tga.CrossFade ("xm8_trigger_back");
	}
	
	private void trigger_fwd() {
		// Starting at normalizedTime 1 with speed -1 plays the trigger clip backwards, moving the
		// trigger forward again.
		tga["xm8_trigger_back"].normalizedTime = 1.0f;
		tga["xm8_trigger_back"].speed = -1;
		tga.CrossFade ("xm8_trigger_back");
	}
	
	void OnMouseOver() {
		if (Input.GetButton("Fire1") && Time.time > nextFire) {
			// For example, an accepted tick at Time.time 2.00 blocks further ticks until after
			// 2.17.
			nextFire = Time.time + fireRate;
			{
				// On safe Pucaj is not called, so the click is given here; off safe Pucaj clicks
				// once for each thing missing.
				if(!pressed && xm8_lock.xm8_locked){
					pressed = true;
					trigger_back();
					sr2.PlayOneShot(Locked);
				}
				
				
				if(xm8_lock.xm8_semi || xm8_lock.xm8_round)
				{
					if(!opalio_single_ne_pucaj_vise)
					{
						opalio_single_ne_pucaj_vise = true;
						Pucaj();
					}
				} 
				else if(xm8_lock.xm8_auto || xm8_lock.xm8_round || xm8_lock.xm8_semi)
				{
					Pucaj();
				}
			}
		}
	}
	
	//Opalio
	void Pucaj()
	{
		if(opalio_cekaj)
			return;
		
		opalio_cekaj = true;
		if( !xm8_lock.xm8_locked && xm8_reload_script.xm8_OnceReloaded && xm8_bullets.Bullets_XM8 >= 1) {
			
			(transform.parent.transform.Find("eff_pucaj")).GetComponent<ParticleSystem>().Play();
			try { _initScript_globalVar.a_PucajnEfekti(); } catch(System.Exception ex){ }
			
			
			tga.Play ("xm8_trigger_back");
			
			bFired++; 
			Metak11.GetComponent<SpriteRenderer>().enabled = false;
			DummyShell.GetComponent<SpriteRenderer>().enabled = true;
			
			// Bullets_XM8 is still 1 here because the decrement comes later, so this is the last
			// round; if more than 20 shots went before it, e.g. the 25th, extra smoke plays and
			// the counter restarts.
			if(xm8_bullets.Bullets_XM8 == 1 && bFired > 20)
			{
				(transform.parent.transform.Find("SmokeF")).GetComponent<ParticleSystem>().Play();
				bFired = 0;
			}
			
			SmokeAnim();
			SmokeCAnim();
			
			sr2.clip = GunShot;
			sr2.pitch = 0.8f;
			sr2.Play();
			StartCoroutine (Shells());
			
			// Started by name, so it can also be stopped by name.
			StartCoroutine ("WaitShells");
			
			P++;
			StartCoroutine (WaitAnim());
			
			// Sends the reload part back; WaitShells later sends it forward, completing one cycle
			// per shot.
			GameObject.Find("xm8_027_reload_part").SendMessage("rel_part_backX4");
			
			GameObject gui_bullets = GameObject.Find("xm8_gui_bullets");
			xm8_bullets bullets = (xm8_bullets)gui_bullets.GetComponent(typeof(xm8_bullets));
			bullets.dec_bulets_xm8();
		}
		
		// Reached after a shot too, but then nothing missing clicks; the flag makes these clicks
		// sound once per press.
		if(!pressed){
			pressed = true;
			if(!xm8_reload_script.xm8_OnceReloaded){
				tga.Play ("xm8_trigger_back");  
				sr2.PlayOneShot(Locked);
			}
			
			if(xm8_lock.xm8_locked){
				tga.Play ("xm8_trigger_back");  
				sr2.PlayOneShot(Locked);
			}
			
			if(!xm8_clip_button.xm8_clip ){
				tga.Play ("xm8_trigger_back");  
				sr2.PlayOneShot(Locked);
			}
			
			if(xm8_bullets.Bullets_XM8 == 0){
				tga.Play("xm8_trigger_back");
				sr2.PlayOneShot(Locked);
			}
		}
		// Cleared so the next accepted tick can call Pucaj again.
		opalio_cekaj = false;
	}
	
	
	
	void OnMouseUp() {
		// Shows the chambered round again only if rounds remain.
		if(xm8_bullets.Bullets_XM8 >= 1)
			Metak11.GetComponent<SpriteRenderer>().enabled = true;
		
		trigger_fwd();
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
		if(xm8_lock.xm8_semi || xm8_lock.xm8_auto || xm8_lock.xm8_round)
			trigger_fwd();
	}
	
	
	private void ShellsAnim() {
		CauraEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	IEnumerator WaitShells() {
		// After 0.037 s the shell sprite is hidden and a casing particle is emitted in its place.
		yield return new WaitForSeconds (0.037f); 
		DummyShell.GetComponent<SpriteRenderer>().enabled = false;
		
		ShellsAnim();
		GameObject.Find("xm8_027_reload_part").SendMessage("rel_part_fwd");
	}
	
	IEnumerator WaitAnim() {
		// Recoil plays forward at 2.2 times speed, then after 0.1 s reverses from its end to
		// return the gun.
		bta["xm8_recoil_back"].normalizedTime = 0.0f;
		bta["xm8_recoil_back"].speed = 2.2f;
		bta.Play ("xm8_recoil_back");
		
		yield return new WaitForSeconds (0.1f); 
		bta["xm8_recoil_back"].normalizedTime = 1.0f;
		bta["xm8_recoil_back"].speed = -1;
		bta.Play("xm8_recoil_back");
		
		
	}
	
	IEnumerator Shells() {
		// The casing sound waits 0.9 s, after the shell has had time to fall.
		yield return new WaitForSeconds (0.9f);
		sr2.PlayOneShot(Shells_falls1);
	}
	
}
