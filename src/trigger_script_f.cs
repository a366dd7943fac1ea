/*
 * Drives the trigger of a single-shot flintlock. Holding Fire1 over the trigger, throttled by
 * fireRate, pulls it back and calls Pucaj; releasing the mouse returns it. A normal shot needs
 * three static flags that other scripts set, plus an idle rod, and Opali clears all three flags so
 * the gun must be prepared again. In unlimited-ammo mode, CekajHammer fires after a short delay
 * and shootWait holds off the next shot. Every shot plays particles, delayed sound and recoil
 * through WaitAnim, and Search restores the bullet object if it is missing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class trigger_script_f : MonoBehaviour {

    private Animation anim;
    private AudioSource aud;

    /// <summary>
    /// Set when an unlimited shot is scheduled. CekajHammer clears it 1.5 s after that shot's
    /// effects, so no second unlimited shot can queue in between.
    /// </summary>
    bool shootWait = false;

    /// <summary>
    /// True from the first throttled frame of a press until OnMouseUp, so the pull-back and the
    /// Locked clicks happen once per press.
    /// </summary>
    bool pressed = false;

    public Transform Flintlock;

    public GameObject bullet_f;



    /// <summary>
    /// Earliest Time.time for the next attempt: with a fireRate of 0.15, a try at t=2.00 allows the
    /// next one only after t=2.15.
    /// </summary>
    float nextFire;

    bool opalio_cekaj = false;

    public float fireRate = 0.150f;


    /// <summary>
    /// Caches the MasterParent animation used for recoil, and the trigger's animation and audio. In
    /// limited mode it shows 0/1 only when the rod or ball flag is unset, and otherwise leaves the
    /// label alone.
    /// </summary>
    void OnEnable()
    {

        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();

        GameObject t_anim = GameObject.Find("trigger");
        anim = t_anim.GetComponent<Animation>();

        GameObject t_aud = GameObject.Find("trigger");
        aud = t_aud.GetComponent<AudioSource>();

        if (main_init._unlimitAmmo == true)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }
        else if (rod_f.napunjen == false || bullet_in_f.kugla_ulazi == false)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }


    }



    void Start()
    {

        P = 0;
        shootWait = false;
        pressed = false;

        // Aspect 1.55 separates wide screens (16:9 ≈ 1.78) from narrower ones (4:3 ≈ 1.33); each
        // gets its own offset from MasterParent_drag, and Search repeats the same two positions.
        if (Camera.main.aspect >= 1.55)
        {

            Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

            GameObject bulletPrefab = (GameObject)Instantiate(bullet_f, new Vector3(-2.83f + MPD_p.x, -1.82f + MPD_p.y, 0), Quaternion.identity);
            // Assigning parent keeps the world scale by changing the local scale, so resetting
            // localScale afterwards makes the bullet take on Flintlock's scale.
            bulletPrefab.transform.parent = GameObject.Find("Flintlock").transform;
            bulletPrefab.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {

            Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

            GameObject bulletPrefab = (GameObject)Instantiate(bullet_f, new Vector3(-1.8f + MPD_p.x, -1f + MPD_p.y, 0), Quaternion.identity);
            bulletPrefab.transform.parent = GameObject.Find("Flintlock").transform;
            bulletPrefab.transform.localScale = new Vector3(1, 1, 1);
        }


        // Start runs after the first OnEnable and overwrites its label, showing 0/1 for any
        // limited-ammo start whatever the flags are.
        if (main_init._unlimitAmmo == true)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }
        else
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }

    }



    void OnMouseOver()
    {


        // OnMouseOver runs every frame the cursor is over the trigger, so a held button retries
        // once per fireRate interval.
        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            // Each unmet condition plays its own Locked click, so one press can click up to four
            // times; unlimited mode needs no loading, only an idle rod.
            if (pressed == false)
            {
                trig_back();
                pressed = true;
                if (backtrigger_f.backtrig == false && main_init._unlimitAmmo == false)
                {
                    trig_back();
                    aud.PlayOneShot(Locked);
                }

                if (bullet_in_f.kugla_ulazi == false && main_init._unlimitAmmo == false)
                {
                    trig_back();
                    aud.PlayOneShot(Locked);
                }


               

                if (rod_f.napunjen == false && main_init._unlimitAmmo == false)
                {
                    trig_back();
                    aud.PlayOneShot(Locked);
                }

                if (rod_f.anim_run == true)
                {
                    trig_back();
                    aud.PlayOneShot(Locked);
                }

            }

            // Reached on every throttled frame of a press. A held button still fires once, because
            // Opali clears the flags in limited mode and shootWait blocks in unlimited mode.
            Pucaj();


        }



    }



    /// <summary>
    /// Takes at most one of two branches: a normal shot when ammo is limited and the gun is fully
    /// prepared, or a scheduled unlimited shot when neither the rod nor the bullet animation is
    /// running and none is pending.
    /// </summary>
    void Pucaj()
    {

        if (opalio_cekaj)
        {
            return;
        }
        anim.Play("trigger_back");
        //pucanj
        if ((backtrigger_f.backtrig == true && bullet_in_f.kugla_ulazi == true && rod_f.napunjen == true && rod_f.anim_run == false)
            && main_init._unlimitAmmo == false)
        {
            Opali();
        }

        if (main_init._unlimitAmmo == true && rod_f.anim_run == false && bullet_in_f.anim_run == false && shootWait == false)
        {
            // CekajHammer reads backtrig when it starts: if it is still false it waits 0.25 − 0.15
            // = 0.1 s, otherwise 0.001 s.
            if (backtrigger_f.backtrig == false)
            {
                GameObject.Find("backtrigger").SendMessage("Backtrig_back");
            }
            StartCoroutine("CekajHammer");
            shootWait = true;

            P++;


        }

    }

    /// <summary>
    /// Clearing the three readiness flags first is what forces the loading steps to be redone
    /// before another normal shot.
    /// </summary>
    void Opali()
    {

        bullet_in_f.kugla_ulazi = false;
        rod_f.napunjen = false;
        backtrigger_f.backtrig = false;

        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        P += 1;
        GameObject.Find("backtrigger").SendMessage("Backtrig_fwd");

        ParticleSystem p = transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>();
        p.Play();
        // Any exception from _initScript_globalVar.a_PucajnEfekti is swallowed, so the second
        // particle effect, the sound, the recoil and the bullet respawn still run.
        try
        {
            _initScript_globalVar.a_PucajnEfekti();
        }
        catch(System.Exception)
        {
        }
        
        ParticleSystem p2 = transform.parent.transform.Find("eff_pucaj_2").GetComponent<ParticleSystem>();
        p2.Play();

        StartCoroutine(WaitAnim());
        StartCoroutine(Search());
    }



    /// <summary>
    /// Runs the unlimited shot: after the short wait it resets the flags and plays effects as Opali
    /// does, but shows 1/1. It waits 1.5 s more before allowing another shot, so cycles are at
    /// least about 1.5 s apart.
    /// </summary>
    IEnumerator CekajHammer()
    {

        if (backtrigger_f.backtrig == false)
        {
            yield return new WaitForSeconds(0.25f - 0.15f);

        }
        else
        {
            yield return new WaitForSeconds(0.001f);

        }


        GameObject.Find("backtrigger").SendMessage("Backtrig_fwd");
        bullet_in_f.kugla_ulazi = false;
        rod_f.napunjen = false;
        backtrigger_f.backtrig = false;

        Eff1();
        Eff2();

        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";

        StartCoroutine(WaitAnim());
        StartCoroutine(Search());

        yield return new WaitForSeconds(1.5f);

        shootWait = false;

    }


    void Eff1()
    {
        ParticleSystem p = transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>();
        p.Play();
    }

    void Eff2()
    {
        ParticleSystem p = transform.parent.transform.Find("eff_pucaj_2").GetComponent<ParticleSystem>();
        p.Play();
    }


    public AudioClip GUN_FIRE;
    public AudioClip Locked;



    /// <summary>
    /// Clearing pressed lets the next press pull the trigger back and play the Locked checks again;
    /// trig_fwd returns the trigger.
    /// </summary>
    void OnMouseUp()
    {



        pressed = false;


        trig_fwd();



    }



    /// <summary>
    /// Half a second after a shot, spawns a new bullet only if no object named bullet(Clone)
    /// exists, using the same positions as Start.
    /// </summary>
    IEnumerator Search()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject bullet_go = GameObject.Find("bullet(Clone)");
        if (bullet_go == null)
        {



            if (Camera.main.aspect >= 1.55)
            {

                Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

                GameObject bulletPrefab = (GameObject)Instantiate(bullet_f, new Vector3(-2.83f + MPD_p.x, -1.82f + MPD_p.y, 0), Quaternion.identity);
                bulletPrefab.transform.parent = GameObject.Find("Flintlock").transform;
                bulletPrefab.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {

                Vector3 MPD_p = GameObject.Find("MasterParent_drag").transform.position;

                GameObject bulletPrefab = (GameObject)Instantiate(bullet_f, new Vector3(-1.8f + MPD_p.x, -1f + MPD_p.y, 0), Quaternion.identity);
                bulletPrefab.transform.parent = GameObject.Find("Flintlock").transform;
                bulletPrefab.transform.localScale = new Vector3(1, 1, 1);
            }


        }
    }



    /// <summary>
    /// Shared shot counter, incremented per shot and zeroed by WaitAnim once it reaches four.
    /// </summary>
    public static int P;



    /// <summary>
    /// After 0.14 s it plays the shot sound and runs Flintlock_recoil forward at speed 3.9. After
    /// another 0.09 s it plays the clip backward from its end at speed −2. When P is 4 or more, for
    /// example on the fourth shot, it waits 0.85 s, calls main_init.SarzerReklama and resets P to
    /// 0.
    /// </summary>
    IEnumerator WaitAnim()
    {

        yield return new WaitForSeconds(0.14f);
        aud.PlayOneShot(GUN_FIRE);
        bta["Flintlock_recoil"].normalizedTime = 0f;
        bta["Flintlock_recoil"].speed = 3.9f;
        bta.Play("Flintlock_recoil");


        yield return new WaitForSeconds(0.09f);

        bta["Flintlock_recoil"].normalizedTime = 1f;
        bta["Flintlock_recoil"].speed = -2f;
        bta.Play("Flintlock_recoil");



        if (P >= 4)
        {
            yield return new WaitForSeconds(0.85f);
            main_init.SarzerReklama();
            P = 0;
        }


    }





    private Animation bta;
    GameObject hg_go;


    /// <summary>
    /// One clip serves both directions: this restarts trigger_back from frame 0 at speed 1, and
    /// trig_fwd plays it backward from its end.
    /// </summary>
    void trig_back()
    {
        anim["trigger_back"].normalizedTime = 0;
        anim["trigger_back"].speed = 1;
        anim.CrossFade("trigger_back");
    }

    void trig_fwd()
    {
        anim["trigger_back"].normalizedTime = 1f;
        anim["trigger_back"].speed = -1;
        anim.CrossFade("trigger_back");
    }

}
