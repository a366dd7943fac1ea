 /*
  * Keeps the P226 round count in a static field that other scripts read, and each frame writes it
  * as "count/max" into the Text on the object named txt_bullets_num. Shots lower the count through
  * dec_bulets_p226, and a count of zero clears the P226 reload flag.
  */
 using UnityEngine;
 using UnityEngine.UI;
 
 public class p226_bullets : MonoBehaviour
 {
    p226_bullets bullets_p226;
	
	public static int Bullets_P226 = 12;
	public static int max_bullets = 12;
	
	public static void inc_bulets_be ()
    {
		Bullets_P226++;
	}
	
	
    void Start()
    {
		GameObject txt_bullets = GameObject.Find("txt_bullets_num");
        if(txt_bullets == null)
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        
        bullets_p226 = txt_bullets.GetComponent<p226_bullets>();
        
        // Start overrides the initializer of 12, so the gun starts empty until set_bulets_p226 or
        // inc_bulets_be adds rounds.
        Bullets_P226 = 0;
    }
 
    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets_P226.ToString() + "/" + max_bullets.ToString();
		
		if ( Bullets_P226 == 0)
			p226_reload_script.p226_OnceReloaded = false;
    }
	
	public void dec_bulets_p226 () 
	{
		if(!main_init._unlimitAmmo) {
			Bullets_P226--;
			// Clamped so extra calls on an empty gun leave the count at 0.
			if( Bullets_P226 < 0 )
				Bullets_P226 = 0;
		}
	}
	
	public void set_bulets_p226 ( int i ) 
	{
		Bullets_P226 = i;
		
		if ( Bullets_P226 == 9 )
			p226_reload_script.p226_OnceReloaded = false;
	}
 
 }
