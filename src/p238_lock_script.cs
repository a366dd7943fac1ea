/*
 * Toggles the P238 safety on mouse clicks, flipping the static p238_locked and p238_fire flags,
 * playing the lock sound and running the lock animation forward or in reverse. The Animation and
 * AudioSource both come from the object named p238_028_lock in OnEnable, which runs before Start,
 * so that object must exist by then.
 */
using UnityEngine;

public class p238_lock_script : MonoBehaviour {

    public static bool p238_locked    = true;
	public static bool p238_fire;  
	
    public AudioClip Lock;

    private Animation rla;
    private AudioSource sr2;

    void Start()
    {
        p238_locked     = true;
    }

    void OnEnable()
    {		
        GameObject go = GameObject.Find("p238_028_lock");
        rla			= go.GetComponent<Animation>();
        GameObject go2 = GameObject.Find("p238_028_lock");
        sr2			= go2.GetComponent<AudioSource>();
    }

    void P238_lock_on()
    {
        rla["p238_locked_off"].normalizedTime = 0.0f;
        rla["p238_locked_off"].speed = 1.0f;
        rla.CrossFade("p238_locked_off");

    }

    void P238_lock_off()
    {
        // Starting at the end with speed -1 plays the same clip backwards, so one clip serves both
        // directions.
        rla["p238_locked_off"].normalizedTime = 1.0f;
        rla["p238_locked_off"].speed = -1;
        rla.CrossFade("p238_locked_off");
    }

    void OnMouseDown()
    {		
            if ( p238_locked)
            {
                P238_lock_on();
                p238_locked = false;
                p238_fire = true;

                sr2.PlayOneShot(Lock);
            }
            else
                if ( p238_fire)
                {
                    P238_lock_off();

                    sr2.PlayOneShot( Lock );

                    p238_fire = false;
                    p238_locked = true;
                }
    }

    void Update()
    {

    }
}
