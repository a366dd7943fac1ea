/*
 * Keeps the XM8 round count in static fields that other scripts read and change, and each frame
 * writes it as count/max into the Text on the object named txt_bullets_num. When Update sees zero
 * rounds, or the count is set to exactly 20, it clears xm8_reload_script.xm8_OnceReloaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class xm8_bullets : MonoBehaviour
{
    private xm8_bullets bullets_xm8;

    public static int Bullets_XM8 = 30;
    public static int max_bullets = 30;

    public static void inc_bulets_xm8()
    {
        Bullets_XM8++;
    }

    // Use this for initialization
    void Start()
    {
        GameObject txt_bullets = GameObject.Find("txt_bullets_num");
        if (txt_bullets == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        bullets_xm8 = (xm8_bullets)txt_bullets.GetComponent(typeof(xm8_bullets));

        // Start overrides the static initializer of 30, so play begins empty until a clip is
        // loaded.
        Bullets_XM8 =0;
    }

    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets_XM8.ToString() + "/" + max_bullets.ToString();

        if (Bullets_XM8 == 0)
        {
            xm8_reload_script.xm8_OnceReloaded = false;
        }
    }

    public void dec_bulets_xm8()
    {
		if (!main_init._unlimitAmmo)
		{
	        Bullets_XM8--;
	        // Clamps at zero, so firing on 0 leaves 0.
	        if (Bullets_XM8 < 0)
	        {
	            Bullets_XM8 = 0;
	        }
		}
    }

    public void set_bulets_xm8(int i)
    {
        Bullets_XM8 = i;

        if (Bullets_XM8 == 20)
        {
            xm8_reload_script.xm8_OnceReloaded = false;
        }
    }
}
