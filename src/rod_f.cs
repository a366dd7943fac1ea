using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The flintlock's ramrod. A tap rams home a ball that is in the barrel (napunjen); anim_run is true
/// while the rod moves. Without a ball to ram it clicks Locked.
/// </summary>
public class rod_f : MonoBehaviour {

	public static bool napunjen = false;
	public static bool anim_run = false;

	public AudioClip Rod;
	public AudioClip Locked;

	private Animation rda;
	private AudioSource rds;

	void OnEnable () {
		GameObject rod = GameObject.Find("rod");
		rda = rod.GetComponent<Animation>();
		rds = rod.GetComponent<AudioSource>();
	}

	void Start () {
		napunjen = false;
		anim_run = false;
	}

	void OnMouseDown () {
		if (anim_run) return;
		if (bullet_in_f.kugla_ulazi && !napunjen) {
			StartCoroutine(Ram());
		} else {
			rds.PlayOneShot(Locked);
		}
	}

	IEnumerator Ram () {
		anim_run = true;
		rda.Play("rod_in");
		rds.PlayOneShot(Rod);
		yield return new WaitForSeconds(rda["rod_in"].length);
		napunjen = true;
		anim_run = false;
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
	}
}
