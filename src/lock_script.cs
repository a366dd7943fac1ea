using UnityEngine;

/// <summary>
/// The G36C's selector: each release steps locked, semi, auto, round and back to locked, with the
/// cock sound on the "lock" part.
/// </summary>
public class lock_script : MonoBehaviour {

	public static bool lock_locked = true;
	public static bool lock_semi = false;
	public static bool lock_auto = false;
	public static bool lock_round = false;

	public AudioClip cock;

	private Animation anim;
	private AudioSource aud;

	void Start () {
		lock_locked = true;
		lock_semi = false;
		lock_auto = false;
		lock_round = false;

		var s_lock = GameObject.Find ("lock");
		anim = s_lock.GetComponent<Animation> ();
		aud = s_lock.GetComponent<AudioSource> ();
	}

	void OnMouseUp(){
		if (lock_locked) {
			lock_locked = false;
			lock_semi = true;
			anim.Play("locked_semi");
		} else if (lock_semi) {
			lock_semi = false;
			lock_auto = true;
			anim.Play("semi_auto");
		} else if (lock_auto) {
			lock_auto = false;
			lock_round = true;
			anim.Play("auto_round");
		} else {
			lock_round = false;
			lock_locked = true;
			anim.Play("round_locked");
		}
		aud.PlayOneShot(cock);
	}
}
