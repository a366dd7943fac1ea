 /*
  * Tracks the P238 round count in the static Bullets field, shown each frame as "count/7" in the
  * txt_bullets_num text. dec_bulets_p238 removes one round unless ammo is unlimited, never going
  * below zero, and whenever the count is 0 the P238 reload flag is cleared.
  */
 using UnityEngine;
 using UnityEngine.UI;
 
 public class p238_bullets : MonoBehaviour
 {
    p238_bullets bullets_p238;
	
	public static int Bullets = 7;
	public static int max_bullets = 7;
	
	public static void inc_bulets_be ()
    {
		Bullets++;
	}
	
	
    void Start()
    {
		GameObject txt_bullets = GameObject.Find("txt_bullets_num");
        if(txt_bullets == null)
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        
        bullets_p238 = txt_bullets.GetComponent<p238_bullets>();
        
        Bullets = 0;
    }
 
    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() + "/" + max_bullets.ToString();
		
		if ( Bullets == 0)
			p238_reload_script.p238_OnceReloaded = false;
    }
	
	public void dec_bulets_p238 () 
	{
		if(!main_init._unlimitAmmo) {
			Bullets--;
			if( Bullets < 0 )
				Bullets = 0;
		}
	}
	
	public void set_bulets_p238 ( int i ) 
	{
		Bullets = i;
		
		// Setting a full magazine of 7 also clears the reload flag.
		if ( Bullets == 7 )
			p238_reload_script.p238_OnceReloaded = false;
	}
 
 }
