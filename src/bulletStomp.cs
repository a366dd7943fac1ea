/*
 * Keeps the Thompson's round count in a static field shared by every instance. Each frame it shows
 * the count as "count/max" on the txt_bullets_num text. When the count reaches 0 it clears
 * reload_script_tomp.OnceReloaded, which blocks firing.
 */
using UnityEngine.UI;
using UnityEngine;
public class bulletStomp : MonoBehaviour{
	
	public static int Bullets = 30;
	public static int max_bullets = 30;
	
	private bulletSS bullets;
	
	public static void inc_bulets()
	{ Bullets ++;
	}
	
	
	void Start(){
		GameObject go = GameObject.Find ("txt_bullets_num");
		if(go == null) Debug.LogError ("Couldn't find an object with tag 'txt_bullets_num' . ");
		bullets = go.GetComponent<bulletSS>();
		
		Bullets = 0;
		
	}
	
	void Update(){
		
		GameObject.Find ("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString () + "/" + max_bullets.ToString ();
		
		if (Bullets == 0) reload_script_tomp.OnceReloaded = false;
		
	}
	
	public void dec_bulets()
	{
		if (!main_init._unlimitAmmo)
		{
			Bullets --;
			
			// Clamps at zero, so a decrement at 0 goes to -1 and back to 0.
			if (Bullets < 0) { Bullets =0; }
		}
	}
	
	public void set_bulets(int i)
	{Bullets = i;
		if (Bullets == 30) reload_script_tomp.OnceReloaded = false;}
	
	
} //class
