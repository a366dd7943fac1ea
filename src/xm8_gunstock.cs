/*
 * Folds or unfolds the XM8 gunstock on each mouse release by flipping a private flag. It plays the
 * same clip either forward from the start or backward from the end, both at double speed, with the
 * same cock sound either way.
 */
using UnityEngine;

public class xm8_gunstock : MonoBehaviour
{

    bool gunstock;
    public AudioClip cock;

    // Use this for initialization
    void Start()
    {
        gunstock = false;
    }

    void OnMouseUp()
    {
        GameObject aux = GameObject.Find("xm8_027_gunstock");
        Animation comp = aux.GetComponent<Animation>();

        GameObject srsObj = GameObject.Find("xm8_027_gunstock");
        AudioSource srs = srsObj.GetComponent<AudioSource>();

        if (gunstock == true)
        {
            gunstock = false;
            comp["xm8_gunstock_right"].normalizedTime = 1;
            comp["xm8_gunstock_right"].speed = -2;
            comp.CrossFade("xm8_gunstock_right");
            srs.PlayOneShot(cock);
        }
        else
        {
            // This check is always true here, so every release toggles.
            if (gunstock == false)
            {
                gunstock = true;
                comp["xm8_gunstock_right"].normalizedTime = 0;
                comp["xm8_gunstock_right"].speed = 2;
                comp.CrossFade("xm8_gunstock_right");
                srs.PlayOneShot(cock);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
