/*
 * Drives the XM8 charging handle: a press pulls it back and a release sends it forward. It shares
 * the static flags xm8_reloaded (handle held back) and xm8_OnceReloaded (gun cocked) with the clip
 * and bullet scripts. The first pull only cocks the gun. Each later pull spends a round through
 * xm8_bullets and, on timers, emits one particle and shows or hides the dummy round sprite.
 * OnEnable must run before any click because it caches the objects the handlers use.
 */
using UnityEngine;
using System.Collections;

public class xm8_reload_script : MonoBehaviour
{

    public static bool xm8_reloaded = false;
    public static bool xm8_OnceReloaded;

    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Bull_Fall;

    Animation comp;
    private AudioSource srs;
    private GameObject MetakEff, DummyBullet;

    void OnEnable()
    {
        GameObject aux = GameObject.Find("xm8_027_reload_part");
        comp = aux.GetComponent<Animation>();

        GameObject srsObj = GameObject.Find("xm8_027_reload_part");
        srs = srsObj.GetComponent<AudioSource>();

        MetakEff = GameObject.Find("Meci");

        DummyBullet = GameObject.Find("Metak11");
        // The dummy round starts hidden and is shown later only while at least one round remains.
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
    }

    void MetakAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void Start()
    {
        xm8_reloaded = false;
        xm8_OnceReloaded = false;
    }


    void rel_part_back()
    {
        comp["xm8_reload_part_back"].normalizedTime = 0;
        comp["xm8_reload_part_back"].speed = 0.9f;
        comp.CrossFade("xm8_reload_part_back");
    }
    void rel_part_fwd()
    {
        // This plays the same back clip in reverse from its end at the same 0.9 rate, so the
        // handle returns along its pull path.
        comp["xm8_reload_part_back"].normalizedTime = 1;
        comp["xm8_reload_part_back"].speed = -0.9f;
        comp.CrossFade("xm8_reload_part_back");
    }
    void rel_part_backX4()
    {
        comp["xm8_reload_part_back"].normalizedTime = 0;
        comp["xm8_reload_part_back"].speed = 4;
        comp.CrossFade("xm8_reload_part_back");
    }
    void OnMouseDown()
    {
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 1f;

        // Only one of these two branches runs per press, because each one sets xm8_reloaded. A
        // press when cocked costs a round; a press when uncocked only cocks the gun.
        if (xm8_reloaded == false && xm8_OnceReloaded == true)
        {
            xm8_reloaded = true;
            rel_part_back();
            if (xm8_bullets.Bullets_XM8 >= 1)
            {  
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
            }
            srs.PlayOneShot(Gun_Reload_Back);

            StartCoroutine("WaitCaure");
            StartCoroutine(Bullets_Fall());

            GameObject gui_bullets = GameObject.Find("xm8_gui_bullets");
            xm8_bullets bullets = (xm8_bullets)gui_bullets.GetComponent(typeof(xm8_bullets));

            // For example, 30 rounds become 29, and 0 stays 0.
            bullets.dec_bulets_xm8();
        }

        if (xm8_reloaded == false && xm8_OnceReloaded == false)
        {
            rel_part_back();
            srs.PlayOneShot(Gun_Reload_Back);
            xm8_reloaded = true;
            xm8_OnceReloaded = true;
        }
    }

    void OnMouseUp()
    {
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 0f;

        // Any release after a pull marks the gun cocked; either way a release shows the dummy
        // round only while at least one round remains.
        if (xm8_reloaded == true)
        {
            rel_part_fwd();
            srs.PlayOneShot(Gun_Reload_Fwd);
            xm8_reloaded = false;
            xm8_OnceReloaded = true;
            DummyBullet.GetComponent<SpriteRenderer>().enabled = xm8_bullets.Bullets_XM8 >= 1;
        }
        else if (xm8_OnceReloaded == true)
        {
            rel_part_fwd();
            srs.PlayOneShot(Gun_Reload_Fwd);
            if (xm8_bullets.Bullets_XM8 < 1)
            {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Timed to the pull: after 0.14 s the dummy round is hidden and one particle is emitted. Then
    /// 0.1 s later the sprite shows again if the gun is still cocked and rounds remain.
    /// </summary>
    IEnumerator WaitCaure()
    {
        yield return new WaitForSeconds(0.14f);
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
        MetakAnim();

        yield return new WaitForSeconds(0.1f);

        if (xm8_OnceReloaded == true)
        {
            if (xm8_bullets.Bullets_XM8 < 1)
            {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
				DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    IEnumerator Bullets_Fall()
    {
        // The fall sound plays 0.8 s after the pull and runs apart from WaitCaure.
        yield return new WaitForSeconds(0.8f);
        srs.PlayOneShot(Bull_Fall);
    }
}
