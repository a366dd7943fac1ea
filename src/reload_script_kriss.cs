using System.Collections;
using UnityEngine;

/// <summary>
/// The KRISS cocking handle. The first pull chambers a round; each later pull throws the chambered
/// round out, so bullets_kriss counts one less.
/// </summary>
public class reload_script_kriss : MonoBehaviour {

	public static bool OnceReloaded = false;
	public static bool reloaded = false;

	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Bull_Fall;

	Animation anim;
	AudioSource aud;
	GameObject MetakEff;
	GameObject DummyBullet;

	void OnEnable () {
		GameObject rel = GameObject.Find("rel_button");
		anim = rel.GetComponent<Animation>();
		aud = rel.GetComponent<AudioSource>();

		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find("Metak11");
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}

	void Start () {
		reloaded = false;
		OnceReloaded = false;
	}

	void rel_part (float normalizedTime, float speed) {
		anim["rel_part_back"].normalizedTime = normalizedTime;
		anim["rel_part_back"].speed = speed;
		anim.CrossFade("rel_part_back");
	}

	void OnMouseDown () {
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.7f;

		if (reloaded) return;
		reloaded = true;
		rel_part(0, 1.5f);
		aud.PlayOneShot(Gun_Reload_Back);
		if (OnceReloaded) {
			StartCoroutine(WaitCaure());
			GameObject.Find("gui_bullets").GetComponent<bullets_kriss>().dec_bulets();
		}
		OnceReloaded = true;
	}

	void OnMouseUp () {
		shakeRotate.rotateFloat = 0.12f;
		shakeRotate.rotate = 0f;

		if (reloaded) {
			rel_part(1, -1.5f);
			aud.PlayOneShot(Gun_Reload_Fwd);
			reloaded = false;
		}
		DummyBullet.GetComponent<SpriteRenderer>().enabled = OnceReloaded && bullets_kriss.Bullets >= 1;
	}

	/// <summary>
	/// The thrown-out round shows, flies off as a particle after 0.08 s and is heard falling.
	/// </summary>
	IEnumerator WaitCaure () {
		DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.08f);
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
		yield return new WaitForSeconds(0.77f);
		aud.PlayOneShot(Bull_Fall);
	}
}
