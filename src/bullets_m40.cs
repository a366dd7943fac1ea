/*
 * Keeps the round count in static Bullets, shared by every instance and other scripts; Start
 * zeroes it, and Update shows it each frame as "Bullets/max_bullets", e.g. "29/30", on
 * txt_bullets_num.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullets_m40 : MonoBehaviour {

	private bullets_m40 bullets;

	public static int Bullets = 30;
	public static int max_bullets = 30;

	public static void inc_bulets(){
		Bullets++;
	}

	void Start () {
		var txt_bullets = GameObject.Find("txt_bullets_num");
		if(txt_bullets == null){
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . " );
		}
		bullets = txt_bullets.GetComponent<bullets_m40>();

		Bullets = 0;
	}

	void Update () {
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() + "/" + max_bullets.ToString();
	    if(Bullets == 0){
		   reload_script_m40.OnceReloaded = false;
		}
	}

	public void dec_bulets(){
		if(!main_init._unlimitAmmo){
		  Bullets--;
		  if(Bullets < 0){Bullets = 0;}
		}
	}

	public void set_bulets(int i){
		Bullets = i;
	  // Only a count of exactly 30 clears reload_script_m40.OnceReloaded here.
	  if(Bullets == 30){
		reload_script_m40.OnceReloaded = false;
	  }
	}

}
