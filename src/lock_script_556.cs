/*
 * Toggles a fire-mode selector: each mouse release on this object swaps the static lock_locked and
 * lock_auto flags, which trigger_script_556 reads, and plays locked_auto or auto_locked on the
 * lock object with the cock sound.
 */
using UnityEngine;

public class lock_script_556 : MonoBehaviour {

	public static bool lock_locked = true;
	public static bool lock_auto = false;

  	public AudioClip cock;

	private Animation anim;
	private AudioSource aud;

	void Start () {
		lock_locked = true;
		lock_auto = false;

		var s_lock = GameObject.Find ("lock");
		anim = s_lock.GetComponent<Animation> ();

		var s_lock_source = GameObject.Find ("lock");
		aud = s_lock_source.GetComponent<AudioSource> ();

	}
	
	void OnMouseUp(){
		if (lock_locked == true) {
			lock_locked = false;
			lock_auto = true;
            anim.Play("locked_auto");
			aud.PlayOneShot(cock);
		}else if(lock_auto == true) {
			lock_locked  = true;
			lock_auto = false;
			anim.Play("auto_locked");
			aud.PlayOneShot(cock);
		}
	}
}
