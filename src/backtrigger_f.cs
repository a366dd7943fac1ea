using UnityEngine;

/// <summary>
/// The flintlock's hammer. backtrig is true while it is cocked; a tap cocks or lowers it with a
/// sound. Backtrig_back and Backtrig_fwd only move it; their callers set the flag.
/// </summary>
public class backtrigger_f : MonoBehaviour {

	public static bool backtrig = false;

	public AudioClip GUN_COCK;

	private Animation bta;
	private AudioSource bts;

	void OnEnable () {
		GameObject hammer = GameObject.Find("backtrigger");
		bta = hammer.GetComponent<Animation>();
		bts = hammer.GetComponent<AudioSource>();
	}

	void Start () {
		backtrig = false;
	}

	void Backtrig_back () {
		bta["backtrigger_back"].normalizedTime = 0f;
		bta["backtrigger_back"].speed = 1f;
		bta.CrossFade("backtrigger_back");
	}

	void Backtrig_fwd () {
		bta["backtrigger_back"].normalizedTime = 1f;
		bta["backtrigger_back"].speed = -4f;
		bta.CrossFade("backtrigger_back");
	}

	void OnMouseDown () {
		if (!backtrig) {
			backtrig = true;
			Backtrig_back();
		} else {
			backtrig = false;
			Backtrig_fwd();
		}
		bts.PlayOneShot(GUN_COCK);
	}
}
