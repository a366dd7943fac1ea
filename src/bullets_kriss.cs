/*
 * Keeps one shared static round count and capacity for the weapon, and redraws the label as
 * count/max every frame. Other scripts change the count through inc_bulets, dec_bulets and
 * set_bulets. Whenever the count is 0, or is set to exactly 15, reload_script_kriss.OnceReloaded
 * is cleared.
 */
using UnityEngine;
using UnityEngine.UI;   // PAZI! bez ovog se ne updatea counter bullets.


public class bullets_kriss : MonoBehaviour {

    public static int Bullets = 15;
    public static int max_bullets = 15;

    bulletSS bullets;

    public static void inc_bulets() {

        Bullets += 1;
    }


    void Start()
    {
        GameObject go = GameObject.Find("txt_bullets_num");
        if (go == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        bullets = go.GetComponent<bulletSS>();
        // Start overrides the field initializer, so the weapon begins empty and the label first
        // reads 0/15.
        Bullets = 0;
    }

    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() + "/" + max_bullets.ToString();

        if (Bullets == 0)
        {

            reload_script_kriss.OnceReloaded = false;
        }


    }


    public void dec_bulets (){

        // With unlimited ammo the count is left as it is; otherwise it goes down by one and is
        // clamped at 0.
        if (main_init._unlimitAmmo == false)
        { Bullets -= 1;
            if (Bullets < 0)
            {
                Bullets = 0;
            }
        }
           
    }

    public void set_bulets(int i) {

      Bullets = i;

        if (Bullets == 15)
        {
          
            reload_script_kriss.OnceReloaded = false;
        }
    }

}
