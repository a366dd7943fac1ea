/*
 * Each click on the object flips static flags between locked and fire, playing one animation
 * forward or in reverse with a sound; the flags are shared by every instance.
 */
using UnityEngine;

public class p226_lock_script : MonoBehaviour {

	public static bool p226_locked = true;
	public static bool p226_fire;
	public AudioClip Lock;

	Animation rla;
	AudioSource sr2;

	// Use this for initialization
	void Start () {
		p226_locked = true;

	}

	void OnEnable() {
		// The same object supplies both components, and it must exist and be active when this
		// component is enabled.
		GameObject go = GameObject.Find ("p226_lock");
		rla = go.GetComponent<Animation> ();

		GameObject go2 = GameObject.Find ("p226_lock");
		sr2 = go2.GetComponent<AudioSource> ();
	}

	void P226_lock_on() {
		rla ["p226_locked_on"].normalizedTime = 0f;
		rla ["p226_locked_on"].speed = 1f;
		rla.CrossFade ("p226_locked_on");
	}
	
	void P226_lock_off() {
		// Starting at the clip's end with negative speed plays the same clip backward.
		rla ["p226_locked_on"].normalizedTime = 1f;
		rla ["p226_locked_on"].speed = -1f;
		rla.CrossFade ("p226_locked_on");
	}

	void OnMouseDown() {
		if (p226_locked) {
			P226_lock_on ();
			p226_locked = false;
			p226_fire = true;
			sr2.PlayOneShot (Lock);
		} else if (p226_fire) {
			P226_lock_off();
			sr2.PlayOneShot(Lock);
			p226_fire = false;
			p226_locked = true;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
