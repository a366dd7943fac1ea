/*
 * Each click on the lock object switches a shared static lock state. From locked it goes to auto
 * with locked_semi; from auto it goes back to locked with semi_locked; both play the cock sound.
 * Start resets it to locked. If both flags are false, a click does nothing.
 */
using UnityEngine;


public class lock_script_kriss : MonoBehaviour {

    private Animation anim;
    private AudioSource aud;

    public static bool lock_auto;


    public static bool lock_locked = true;
           
    public AudioClip cock;

    // Use this for initialization
	void Start () {

        lock_locked = true;

        GameObject t_anim = GameObject.Find("lock");
        anim = t_anim.GetComponent<Animation>();

        GameObject t_aud = GameObject.Find("lock");
        aud = t_aud.GetComponent<AudioSource>();
    }

    void OnMouseUp()
    {

        if (lock_locked == true)
        {
            lock_locked = false;
            lock_auto = true;
            anim.Play("locked_semi");
            aud.PlayOneShot(cock);
        }
        else if(lock_auto == true)
        {
            lock_locked = true;
            lock_auto = false;
            anim.Play("semi_locked");
            aud.PlayOneShot(cock);
        }
        

    }

	// Update is called once per frame
	void Update () {
	
	}
}
