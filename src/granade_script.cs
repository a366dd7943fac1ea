/*
 * Lets the player drag a grenade with the mouse into a trigger tagged "cev" and, on release there,
 * load it into the launcher. Release runs UbaciMetak, which picks a load animation, starts delayed
 * coroutines for the sound and the loaded state, and counts a bullet. Rejected attempts go through
 * NeIdeAnim, which plays the locked clip and the GranSpawn animation. The public static flags
 * animRun, granade_loaded and prstDole are shared with other classes, and the Animation and
 * AudioSource are always looked up on the object named "granade(Clone)".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class granade_script : MonoBehaviour
{
    /// <summary>
    /// Set while the grenade is being dragged and cleared on mouse release or by PrstGore.
    /// </summary>
    public static bool prstDole = false;
    /// <summary>
    /// Set by dragging and read by UbaciMetak to choose the animation and sound delay, then cleared
    /// after each attempt.
    /// </summary>
    bool MousePress;

    Vector2 nekiVector2;
    /// <summary>
    /// Depth from the camera used when dragging; the grenade sits at distance-1.5, so 18.5 units
    /// with the default of 20.
    /// </summary>
    public float distance = 20f;
    public static bool animRun;
    public static bool granade_loaded;
    public AudioClip Grenade_In;
    public AudioClip Locked;
    /// <summary>
    /// Becomes true only on entering a "cev" trigger, but leaving any trigger clears it.
    /// </summary>
    bool entered;
    // Use this for initialization
    void Start ()
    {
        // Statics keep their values between instances, so each new grenade resets them here.
        animRun = false;
        granade_loaded = false;
        prstDole = false;
        entered = false;
	}


    void OnMouseDrag()
    {
        MousePress = true;

        Vector3 move = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance-1.5f);
        Vector3 pos = Camera.main.ScreenToWorldPoint(move);

        transform.position = pos;
        prstDole = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "cev")                     {
            entered = true;
            Debug.Log("entered je " + entered );
        }
    }

    void OnTriggerExit(Collider other)
    {
        entered = false;
        Debug.Log("entered je " + entered);
    }

    void DodajMetak()
    {
        prstDole = true;
        // UbaciMetak has its own loaded check, so the second block below only adds the locked
        // sound.
        if (!trigger_script_m203.fired)
        {
            UbaciMetak();
        }
        else
        {
            GameObject gr_gu = GameObject.Find("granade(Clone)");
            AudioSource audio = gr_gu.GetComponent<AudioSource>();
            audio.PlayOneShot(Locked);
            Debug.Log("trigger_script_m203.fired");
        }
        // ovo je kad se ispucava da se ne moze ucitati granata bez reloada 
        if (granade_loaded)
        {
            GameObject gr_gu = GameObject.Find("granade(Clone)");
            AudioSource audio = gr_gu.GetComponent<AudioSource>();
            audio.PlayOneShot(Locked);
            Debug.Log("granade_script.granade_loaded");
        }
    }


    void UbaciMetak()
    {
        // gameObject - granade
        GameObject gr_go = GameObject.Find("granade(Clone)");
        Animation anim_granade = gr_go.GetComponent<Animation>();

        GameObject gr_gu = GameObject.Find("granade(Clone)");
        AudioSource audio = gr_gu.GetComponent<AudioSource>();


        // Blocks a new load while an animation runs or a grenade is already loaded.
        if (!animRun && !granade_loaded)
        {
            if (m203_reload.m203_reloaded)
            {
                // A dragged grenade plays GranUlazi with its sound at 0.35 s, otherwise GranUlazi2
                // with its sound at 0.5 s.
                if (MousePress)
                {
                    anim_granade.Play("GranUlazi");
                    StartCoroutine(ZvukOdmah());
                }
                else
                {
                    anim_granade.Play("GranUlazi2");
                    StartCoroutine(ZvukKasni());
                }
                animRun = true;
                MousePress = false;
                bulletsNo.Bullets++;
                entered = false;
                animRun = true;


                // Sets granade_loaded after 0.35 s without waiting for the sound coroutine.
                StartCoroutine(Loading());
            }
            else
            {
                NeIdeAnim();
            }


        }


    }
    /// <summary>
    /// Plays GranSpawn on this object after 0.7 s, then clears animRun 0.1 s later.
    /// </summary>
    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Animation>().Play("GranSpawn");
        yield return new WaitForSeconds(0.1f);
        animRun = false;
    }

    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(0.35f);
        zvukPatrona();
    }
    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(0.5f);
        zvukPatrona();
    }
    void PrstGore()
    {
        prstDole = false;
    }

    void zvukPatrona()
    {
        GameObject gr_go = GameObject.Find("granade(Clone)");
        AudioSource audio = gr_go.GetComponent<AudioSource>();
        audio.PlayOneShot(Grenade_In);
        granade_loaded = true;
        Debug.Log("PATRONA USLA");
        // 1 + "/1" concatenates to the text "1/1".
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = 1 + "/1";


    }

    void OnMouseUp()
    {

        // Releasing outside the trigger is always rejected with the locked sound.
        if (entered)
        {


            // Inside the trigger with a grenade already loaded, release does nothing.
            if (!granade_loaded)
            {
                if (m203_reload.m203_reloaded)
                {
                    UbaciMetak();
                }
                else
                {
                    NeIdeAnim();
                    Debug.Log("\tPATRONA NIJE USLA OnMouseUp   else");
                }
            }
        }
        else
            NeIdeAnim();


        prstDole = false;


    }

    void NeIdeAnim()
    {
        GameObject gr_gu = GameObject.Find("granade(Clone)");
        AudioSource audio = gr_gu.GetComponent<AudioSource>();
        audio.PlayOneShot(Locked);

        MousePress = false;
        GameObject gr_go = GameObject.Find("granade(Clone)");
        Animation anim_granade = gr_go.GetComponent<Animation>();
        anim_granade.Play("GranSpawn");
    }

   private IEnumerator Loading()
    {
        yield return new WaitForSeconds(0.35f);
        granade_loaded = true;
        animRun = false;
        GameObject gr_go1 = GameObject.Find("granade(Clone)");
        BoxCollider gr_coll = gr_go1.GetComponent<BoxCollider>();
        // Without its collider the grenade no longer gets mouse events, so it cannot be dragged
        // again.
        gr_coll.enabled = false;
        yield return new WaitForSeconds(0.2f);
        // The ShellPart sprite appears 0.55 s after loading starts.
        GameObject.Find("ShellPart").GetComponent<SpriteRenderer>().enabled = true;
    }

    void UnistiME()
    {
        Destroy(gameObject);
    }
}
