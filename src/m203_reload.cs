using System.Collections;
using UnityEngine;

/// <summary>
/// The M203 tube. m203_reloaded is true while it is open for a grenade, prstDole while a finger is
/// on it, anim_run while it moves. A tap opens or closes it; opening throws out the spent shell.
/// </summary>
public class m203_reload : MonoBehaviour {

	public static bool m203_reloaded = false;
	public static bool prstDole = false;
	public static bool anim_run = false;

	public AudioClip Tube_Open;
	public AudioClip Tube_Close;

	private Animation ma;
	private AudioSource ms;

	void Start () {
		m203_reloaded = false;
		prstDole = false;
		anim_run = false;

		GameObject tube = GameObject.Find("m203_reload");
		ma = tube.GetComponent<Animation>();
		ms = tube.GetComponent<AudioSource>();
	}

	void OnMouseDown () {
		prstDole = true;
	}

	void OnMouseUp () {
		prstDole = false;
		if (!anim_run) StartCoroutine(MoveTube());
	}

	IEnumerator MoveTube () {
		anim_run = true;
		if (!m203_reloaded) {
			m203_reloaded = true;
			ma["m203_open"].normalizedTime = 0f;
			ma["m203_open"].speed = 1f;
			ms.PlayOneShot(Tube_Open);
			if (trigger_script_m203.fired) {
				GameObject.Find("ShellPart").GetComponent<SpriteRenderer>().enabled = false;
				trigger_script_m203.fired = false;
			}
		} else {
			m203_reloaded = false;
			ma["m203_open"].normalizedTime = 1f;
			ma["m203_open"].speed = -1f;
			ms.PlayOneShot(Tube_Close);
		}
		ma.CrossFade("m203_open");
		yield return new WaitForSeconds(ma["m203_open"].length);
		anim_run = false;
	}
}
