/*
 * Drives the M203 grenade launcher trigger. Holding Fire1 over it, throttled by fireRate and
 * blocked while m203_reload.prstDole or gunstock.prstDole is set, pulls the trigger and calls
 * Pucaj. A shot needs m203_reload.m203_reloaded to be false and granade_script.granade_loaded to
 * be true; unlimited-ammo mode sets the loaded flag itself on each new press. Pucaj hides the
 * loaded grenade and sends it UnistiME, plays the launch sound and recoil, and sets the static
 * fired flag. It also schedules the explosion sound and a replacement grenade 1.5 s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class trigger_script_m203 : MonoBehaviour {

    /// <summary>
    /// Set true by each shot and reset to false in Start; OnEnable reads it to show 0/1 in limited
    /// mode.
    /// </summary>
    public static bool fired;
    bool pressed;

    public static bool granade_trigger = false;

    public AudioClip Shells_falls;
    public AudioClip  Grenade_Launch;
    public AudioClip  Grenade_Explode;
    public AudioClip  Locked;

    /// <summary>
    /// Caches the MasterParent animation used for recoil. In limited mode it changes the label only
    /// after a shot has been fired.
    /// </summary>
    void OnEnable()
    {

        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();
        if (main_init._unlimitAmmo == true)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }
        else
        {
            if (fired == true)
            {
                GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
            }
        }
    }

    /// <summary>
    /// Each frame starts another Search, so a missing grenade is spawned about 1.5 s after it
    /// disappears, whatever removed it.
    /// </summary>
    void Update()
    {

        StartCoroutine(Search());

    }





    /// <summary>
    /// Resets the static state so a fresh launcher starts unfired, sets the label, caches the
    /// trigger's animation and audio, and places the first grenade.
    /// </summary>
    void Start()
    {
        
        P = 0;
        granade_trigger = false;

        fired = false;

        if (main_init._unlimitAmmo == true)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }
        else
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }

        GameObject t_anim = GameObject.Find("trigger");
        trigger_anim = t_anim.GetComponent<Animation>();

        GameObject t_aud = GameObject.Find("trigger");
        grs = t_aud.GetComponent<AudioSource>();



        // Aspect 1.55 separates wide screens (16:9 ≈ 1.78) from narrower ones (4:3 ≈ 1.33). Each
        // gets its own offset from MasterParent_drag, the grenade is rotated 180° about Z, and
        // Search reuses these positions.
        if (Camera.main.aspect >= 1.55)
        {
            Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

            GameObject granadePrefab = (GameObject)Instantiate(granade, new Vector3(3.211f + MPD_p.x, -2.639f + MPD_p.y, 0), Quaternion.Euler(0, 0, -180f));
            granadePrefab.transform.parent = GameObject.Find("M_203").transform;
            granadePrefab.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

            GameObject granadePrefab = (GameObject)Instantiate(granade, new Vector3(1.8f + MPD_p.x, -1.45f + MPD_p.y, 0), Quaternion.Euler(0, 0, -180f));
            granadePrefab.transform.parent = GameObject.Find("M_203").transform;
            granadePrefab.transform.localScale = new Vector3(1, 1, 1);
        }



    }



    void OnMouseOver()
    {


        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;



            // Only the first throttled frame of a press pulls the trigger and plays the Locked
            // checks; later frames go straight to the Pucaj below.
            if (pressed == false && m203_reload.prstDole == false && gunstock.prstDole == false)
            {

                // Unlimited mode loads a grenade and fires at once. The later Pucaj then finds
                // granade_loaded cleared, or the tube still open, and does nothing more.
                if (main_init._unlimitAmmo == true)
                {
                    granade_script.granade_loaded = true;
                    if (pressed == false)
                    {
                        Pucaj();
                    }
                }

                pressed = true;

                trigger_anim["trigger_back"].normalizedTime = 0;
                trigger_anim["trigger_back"].speed = 1;
                trigger_anim.CrossFade("trigger_back");

                // Each failed condition adds its own Locked click, so one press may play up to
                // three clicks; in unlimited mode only an open tube stops the shot.
                if (fired == true && main_init._unlimitAmmo == false)
                {
                    grs.PlayOneShot(Locked);
                }

                if (m203_reload.m203_reloaded == true)
                {
                    grs.PlayOneShot(Locked);
                }

                if (granade_script.granade_loaded == false && main_init._unlimitAmmo == false)
                {
                    grs.PlayOneShot(Locked);
                }




            }

            // Runs on every throttled frame while the button is held. A limited shot happens once
            // per loaded grenade because Pucaj clears granade_loaded.
            if (m203_reload.prstDole == false && gunstock.prstDole == false)
            {
                Pucaj();
            }
        }



    }


    bool opalio_cekaj = false;

    public float fireRate = 0.150f;

    float nextFire;



    public GameObject granade;



    /// <summary>
    /// Fires only when the tube is not open and a grenade is loaded; otherwise it does nothing.
    /// </summary>
    void Pucaj()
    {



        if (opalio_cekaj)
        {
            return;
        }

        if (m203_reload.m203_reloaded == false && granade_script.granade_loaded == true)
        {




            ParticleSystem p = transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>();
            p.Play();



            grs.clip = Grenade_Launch;
            grs.pitch = 1;
            grs.Play();





            P += 1;

            if (main_init._unlimitAmmo == false)
            {
                GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
            }


            // The loaded grenade is found by its clone name and hidden at once. Search, 1.5 s
            // later, spawns a replacement only if no object of that name remains.
            GameObject granade_main = GameObject.Find("granade(Clone)");
            SpriteRenderer granade_renz = granade_main.GetComponent<SpriteRenderer>();
            granade_renz.enabled = false;
            granade_main.SendMessage("UnistiME");

            fired = true;

            StartCoroutine(Search());

            // Wait reuses the same AudioSource, replacing the launch clip with the explosion at a
            // random pitch from 0.8 to 1.2 after 1.5 s; WaitAnim runs the recoil.
            StartCoroutine(Wait());
            StartCoroutine("WaitAnim");


            granade_script.granade_loaded = false;
        }



        opalio_cekaj = false;
    }


    IEnumerator Search()
    {

        yield return new WaitForSeconds(1.5f);

        GameObject granade_go = GameObject.Find("granade(Clone)");
        if (granade_go == null)
        {


            if (Camera.main.aspect >= 1.55)
            {
                Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

                GameObject granadePrefab = (GameObject)Instantiate(granade, new Vector3(3.211f + MPD_p.x, -2.639f + MPD_p.y, 0), Quaternion.Euler(0, 0, -180f));
                granadePrefab.transform.parent = GameObject.Find("M_203").transform;
                granadePrefab.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

                GameObject granadePrefab = (GameObject)Instantiate(granade, new Vector3(1.8f + MPD_p.x, -1.45f + MPD_p.y, 0), Quaternion.Euler(0, 0, -180f));
                granadePrefab.transform.parent = GameObject.Find("M_203").transform;
                granadePrefab.transform.localScale = new Vector3(1, 1, 1);
            }

        }
    }



    public static int P;




    /// <summary>
    /// Plays M_203_recoil forward from its start at speed 6, then after 0.07 s backward from its
    /// end at speed −3.7, so the return takes about 1.6 times as long as the kick.
    /// </summary>
    IEnumerator WaitAnim()
    {

        bta["M_203_recoil"].normalizedTime = 0f;
        bta["M_203_recoil"].speed = 6f;
        bta.Play("M_203_recoil");

        yield return new WaitForSeconds(0.07f);


        bta["M_203_recoil"].normalizedTime = 1f;
        bta["M_203_recoil"].speed = -3.7f;
        bta.Play("M_203_recoil");



    }



    IEnumerator Wait()
    {

        yield return new WaitForSeconds(1.5f);

        grs.clip = Grenade_Explode;
        explodePitch = Random.Range(0.8f, 1.2f);
        grs.pitch = explodePitch;
        grs.Play();




    }

    private Animation trigger_anim;
    private AudioSource grs;


    GameObject hg_go;
    Animation bta;

    float explodePitch;


    /// <summary>
    /// Plays trigger_back in reverse from its end, and clears pressed so the next press pulls the
    /// trigger and checks again.
    /// </summary>
    void OnMouseUp()
    {

        GameObject trigger = GameObject.Find("trigger");
        Animation anim = trigger.GetComponent<Animation>();

        anim["trigger_back"].normalizedTime = 1f;
        anim["trigger_back"].speed = -1;
        anim.CrossFade("trigger_back");


        pressed = false;
    }

}
