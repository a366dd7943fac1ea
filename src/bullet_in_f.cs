using System.Collections;
using UnityEngine;

/// <summary>
/// The flintlock's ball. Dragged into the "cev" barrel it goes in and is gone, so that
/// trigger_script_f.Search can lay out the next; dropped elsewhere it goes back.
/// </summary>
public class bullet_in_f : MonoBehaviour {

	public static bool kugla_ulazi = false;
	public static bool anim_run = false;

	public float distance = 20f;
	public AudioClip Ball_In;

	bool entered;
	Vector3 startPosition;

	void Start () {
		kugla_ulazi = false;
		anim_run = false;
		entered = false;
		startPosition = transform.position;
	}

	void OnMouseDrag () {
		if (anim_run) return;
		Vector3 move = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
		transform.position = Camera.main.ScreenToWorldPoint(move);
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "cev") entered = true;
	}

	void OnTriggerExit (Collider other) {
		entered = false;
	}

	void OnMouseUp () {
		if (entered && !kugla_ulazi && !anim_run) {
			StartCoroutine(GoIn());
		} else if (!anim_run) {
			transform.position = startPosition;
		}
	}

	IEnumerator GoIn () {
		anim_run = true;
		Animation anim = GetComponent<Animation>();
		anim.Play("bullet_in");
		GetComponent<AudioSource>().PlayOneShot(Ball_In);
		yield return new WaitForSeconds(anim["bullet_in"].length);
		kugla_ulazi = true;
		anim_run = false;
		Destroy(gameObject);
	}
}
