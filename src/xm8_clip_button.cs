/*
 * Toggles the XM8 magazine on each click. A press either drops the clip, which empties the shared
 * round count, or inserts it, which loads 30 rounds. The static xm8_clip flag records whether the
 * clip is in, and the release handler reads it to animate the clip button back. Every handler
 * looks up its scene objects by name on each call, so those names must exist whenever the clip is
 * clicked.
 */
using UnityEngine;
using System.Collections;

public class xm8_clip_button : MonoBehaviour
{
    public AudioClip clip_in;
    public AudioClip clip_out;

    public static bool xm8_clip = false;

    void Start()
    {
        xm8_clip = false;
    }

    void OnMouseDown()
    {
        GameObject aux = GameObject.Find("xm8_027_clip_full");
        Animation comp = aux.GetComponent<Animation>();

        GameObject aux2 = GameObject.Find("xm8_027_clip_button");
        Animation comp2 = aux2.GetComponent<Animation>();

        GameObject srsObj = GameObject.Find("xm8_027_clip_full");
        AudioSource srs = srsObj.GetComponent<AudioSource>();

        if (xm8_clip == true)
        {
            xm8_clip = false;
            comp.Play("xm8_clip_down");
            comp2["xm8_clip_button_fwd"].normalizedTime = 0;
            comp2["xm8_clip_button_fwd"].speed = 2;
            comp2.CrossFade("xm8_clip_button_fwd");
            srs.PlayOneShot(clip_out);

            shakeRotate.rotateFloat = 0.09f;
            shakeRotate.rotate = -0.4f;

			// With the default max of 30, this fires once xm8_trigger.P reaches 60; it calls
			// main_init.SarzerReklama and resets P to 0.
			if(xm8_trigger.P >= xm8_bullets.max_bullets * 2){
				main_init.SarzerReklama();
				xm8_trigger.P = 0;
			}

            GameObject gui_bullets = GameObject.Find("xm8_gui_bullets");
            xm8_bullets bullets = (xm8_bullets)gui_bullets.GetComponent(typeof(xm8_bullets));

            // The count is emptied first. If the gun was already cocked it becomes 1, which keeps
            // the chambered round after the clip is removed.
            bullets.set_bulets_xm8(0);
            if (xm8_reload_script.xm8_OnceReloaded == true)
            {
                bullets.set_bulets_xm8(1);
            }
        }
        else
        {
            if (xm8_clip == false)
            {
                comp.Play("xm8_clip_up");
                xm8_clip = true;
                srs.PlayOneShot(clip_in);

                StartCoroutine("Shake");

                GameObject gui_bullets = GameObject.Find("xm8_gui_bullets");
                xm8_bullets bullets = (xm8_bullets)gui_bullets.GetComponent(typeof(xm8_bullets));

                // An empty gun gets 30, or 31 with a chambered round; any other count is left as
                // it is.
                if (xm8_bullets.Bullets_XM8 == 0)
                {
                    bullets.set_bulets_xm8(30);
                }
                if (xm8_bullets.Bullets_XM8 == 1)
                {
                    bullets.set_bulets_xm8(31);
                }
            }
        }
    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.05f);

        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 0.8f;

        yield return new WaitForSeconds(0.13f);

        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 0.0f;
    }

    void OnMouseUp()
    {
        GameObject aux2 = GameObject.Find("xm8_027_clip_button");
        Animation comp2 = aux2.GetComponent<Animation>();

        if (xm8_clip == false)
        {
            // The press animation is reversed from its end only after the clip was taken out.
            comp2["xm8_clip_button_fwd"].normalizedTime = 1;
            comp2["xm8_clip_button_fwd"].speed = -2;
            comp2.CrossFade("xm8_clip_button_fwd");
        }
    }
}
