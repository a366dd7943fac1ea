/*
 * Cycles the XM8 fire selector on each mouse release through four static states, exactly one of
 * which is true after Start: locked, semi, auto, round, then locked again. Each step plays its
 * selector animation and the cock sound. Start resets the selector to locked, so other scripts
 * reading these flags begin from a known state.
 */
using UnityEngine;

public class xm8_lock : MonoBehaviour
{
    public static bool xm8_locked = true;
    public static bool xm8_semi;
    public static bool xm8_auto;
    public static bool xm8_round;

    public AudioClip cock;

    void Start()
    {
        xm8_locked = true;

        xm8_semi = false;
        xm8_auto = false;
        xm8_round = false;
    }

    void OnMouseUp()
    {
        GameObject aux = GameObject.Find("xm8_027_lock");
        Animation comp = aux.GetComponent<Animation>();

        GameObject srsObj = GameObject.Find("xm8_027_lock");
        AudioSource srs = srsObj.GetComponent<AudioSource>();

        if (xm8_locked == true)
        {
            xm8_locked = false;
            xm8_semi = true;
            comp.Play("xm8_mode_locked_semi");
            srs.PlayOneShot(cock);
        }
        else
        {
            if (xm8_semi == true)
            {
                xm8_semi = false;
                xm8_auto = true;
                comp.Play("xm8_mode_semi_auto");
                srs.PlayOneShot(cock);
            }
            else
            {
                if (xm8_auto == true)
                {
                    xm8_auto = false;
                    // The fourth state plays the clip named xm8_mode_auto_semi; the next release
                    // plays xm8_mode_semi_locked to return to locked.
                    xm8_round = true;
                    comp.Play("xm8_mode_auto_semi");
                    srs.PlayOneShot(cock);
                }
                else
                {
                    if (xm8_round == true)
                    {
                        xm8_round = false;
                        xm8_locked = true;
                        comp.Play("xm8_mode_semi_locked");
                        srs.PlayOneShot(cock);
                    }
                }
            }
        }
    }
}
