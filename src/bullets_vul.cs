/*
 * Holds a static round count shared by all instances and writes it each frame as "count/max" into
 * the txt_bullets_num text; Start empties it to 0.
 */
using UnityEngine.UI;
using UnityEngine;
public class bullets_vul : MonoBehaviour{

	public static int Bullets = 100;
	public static int max_bullets = 100;

	private bullets_vul bullets;

	public static void inc_bulets()
	{ Bullets ++;
	}


	void Start(){
		GameObject go = GameObject.Find ("txt_bullets_num");
		if(go == null) Debug.LogError ("Couldn't find an object with tag 'txt_bullets_num' . ");
		bullets = go.GetComponent<bullets_vul>();

		Bullets = 0 ;

	}

	void Update(){

		GameObject.Find ("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString () + "/" + max_bullets.ToString ();

	}

	public void dec_bulets()
	{
		// With unlimited ammo set the count is left unchanged; otherwise it never drops below 0.
		if (!main_init._unlimitAmmo)
		{
			Bullets --;

			if (Bullets < 0) { Bullets =0; }
		}
	}

	public void set_bulets(int i)
	{Bullets = i;}


} //class
