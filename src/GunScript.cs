/*
 * Controls a gun sprite that the player steers with a joystick and that drops out of view and
 * rises back for each reload. OnEnable sets viewport limits from the object's tag, picks a
 * slightly random resting point, parks the gun at yHidePos and asks the level manager to reload
 * after 0.25 s. ReloadW runs two coroutines side by side: ReloadWeapon lowers the gun while goDown
 * is set, and PlayReloadSounds waits until goDown clears and then starts GoUp. GoUp raises the gun
 * to defaultPos and only then clears reloading, and Update moves the gun only while reloading is
 * false.
 */
using UnityEngine;
using System.Collections;

public class GunScript : MonoBehaviour
{
    Transform aim;
    public Transform shellEjectPos;
    Vector3 directionVector;
    public GameObject gunBarrel;
    public Camera zoomCamera;
    public int clipSize;
    public GameObject gunFlash;
    public AudioClip[] reloadSounds;
    public AudioClip gunShot;
    public AudioClip gunReload;
    public AudioClip noAmmo;
    public float yHidePos;
    public float hideSpeed;
    public float reloadTime;
    [HideInInspector]
    public bool reloading = false;
    [HideInInspector]
    public Vector2 defaultPos;
    [HideInInspector]
    public bool goDown = false;

    public bool rafal = false;
    public bool onlyRafal = false;

    public float fireRate;
    public float spreadRadius;
    public int numberOfProjectiles;

    Vector2 gunClampPosX;
    Vector2 gunClampPosY;

    public bool useAim = false;
    public float recoilMultiplier = 1f;

    int rsLength;
    [HideInInspector] public bool startReloadFinished = false;
    bool playReloadSound = false;
    float tmpypos;

    /// <summary>
    /// Clears the sound flag on each enable, so the reload that follows enabling plays no reload
    /// sounds.
    /// </summary>
    void OnEnable()
    {
        playReloadSound = false;
        startReloadFinished = false;

        // Limits are viewport fractions where 0 to 1 spans the screen, so a Sniper stays within
        // the middle 30 to 60 percent horizontally.
        if (transform.tag == "Sniper")
        {
            gunClampPosX = new Vector2(0.3f, 0.6f);
            gunClampPosY = new Vector2(-0.25f, 0.5f);
        }
        else if (transform.tag == "PrecisionGun")
        {
            gunClampPosX = new Vector2(0.0f, 1.0f);
            gunClampPosY = new Vector2(-0.4f, 0.275f);
        }
        else
        {
            gunClampPosX = new Vector2(0.0f, 1.0f);
            gunClampPosY = new Vector2(-0.25f, 0.375f);
        }

        aim = LevelManagerScript.Instance.aim.transform;
        // Resting point is the precision target's position plus this object's own position, with x
        // offset by up to 0.4 either way and y raised by 0.2 to 0.7.
        defaultPos = new Vector2(LevelManagerScript.Instance.precisionTarget.transform.position.x + Random.Range(-0.40f, 0.40f) + transform.position.x, LevelManagerScript.Instance.precisionTarget.transform.position.y + Random.Range(0.2f, 0.7f) + transform.position.y);
        // Marks the gun as reloading so Update ignores the joystick until GoUp finishes.
        reloading = true;
        goDown = false;

        transform.position = new Vector2(transform.position.x, yHidePos);

        StartCoroutine(EnableConrols());
    }

    IEnumerator EnableConrols()
    {
        yield return new WaitForSeconds(0.25f);
        LevelManagerScript.Instance.ReloadWeapon();
    }

    void Update()
    {
        if (!reloading)
        {
            // Gun get joystick values.
            var movement = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"), 0);
            Vector3.Normalize(movement);
            // Lerp toward position plus movement equals position plus movement times t; with the
            // slider at 2 and a 0.02 s frame, t is 0.01, so a full stick moves 0.01 units that
            // frame.
            transform.position = Vector2.Lerp(transform.position, transform.position + movement, LevelManagerScript.Instance.sensitivitySlider.value / 4 * Time.deltaTime);

            // Clamping is done in viewport space so the limits hold at any screen size.
            Vector3 v3 = Camera.main.WorldToViewportPoint(transform.position);
            v3.x = Mathf.Clamp(v3.x, gunClampPosX.x, gunClampPosX.y);
            v3.y = Mathf.Clamp(v3.y, gunClampPosY.x, gunClampPosY.y);
            transform.position = Camera.main.ViewportToWorldPoint(v3);

            // Keeps the last steered height, which sets the lowering speed in ReloadWeapon.
            tmpypos = transform.position.y;
        }
    }

    /// <summary>
    /// rsLength is also read by SniperReload, so that method relies on ReloadW having run at least
    /// once.
    /// </summary>
    public void ReloadW()
    {
        rsLength = 0;
        rsLength = reloadSounds.Length;

        tmpypos = transform.position.y;
        StartCoroutine(ReloadWeapon());
        StartCoroutine(PlayReloadSounds());
    }
    IEnumerator ReloadWeapon()
    {
        bool ctrl = true;

        while (ctrl)
        {
            if (transform.position.y > yHidePos && goDown)
            {
                // Speed scales with the height to cover, so the drop takes about 1/hideSpeed
                // seconds; from 2 down to -3 with hideSpeed 2, each step is 10 times deltaTime,
                // taking 0.5 s.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, yHidePos), (tmpypos - yHidePos) * Time.deltaTime * hideSpeed);
            }
            else
            {
                ctrl = false;
            }

            yield return null;
        }

        goDown = false;
    }

    IEnumerator GoUp()
    {
        bool ctrl = true;
        WeaponUpSound();
        while (ctrl)
        {
            // MoveTowards lands exactly on its target, which lets the equality test below end the
            // loop.
            transform.position = Vector2.MoveTowards(transform.position, defaultPos, (defaultPos.y - yHidePos) * Time.deltaTime * hideSpeed * 1.5f);
            if (transform.position.y == defaultPos.y)
            {
                // The manager is told first, and reloading clears 0.2 s later, so joystick control
                // resumes after that pause.
                LevelManagerScript.Instance.ReloadFinished();
                ctrl = false;
                yield return new WaitForSeconds(0.2f);
                reloading = false;
            }
            yield return null;
        }

        startReloadFinished = true;
    }

    IEnumerator PlayReloadSounds()
    {
        if(playReloadSound)
        {
            if (rsLength > 0)
            {
                yield return new WaitForSeconds(.4f);

                for (int i = 0; i < rsLength; i++)
                {
                    LevelManagerScript.Instance.gunReloadSrc.clip = reloadSounds[i];
                    LevelManagerScript.Instance.gunReloadSrc.Play();

                    yield return new WaitForSeconds(reloadSounds[i].length);
                }
            } 
            else
            {
                LevelManagerScript.Instance.gunReloadSrc.clip = gunReload;
                LevelManagerScript.Instance.gunReloadSrc.Play();

                yield return new WaitForSeconds(gunReload.length);
            }
        }
        // Set after the first pass, so later reloads play their sounds.
        playReloadSound = true;
        // GoUp starts only once goDown is false.
        while (goDown)
        {
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(GoUp());
    }

    public void WeaponUpSound()
    {
            if (LevelManagerScript.Instance.effectsToggle.isOn)
            {
                GetComponent<AudioSource>().clip = LevelManagerScript.Instance.weaponUpSound;
                GetComponent<AudioSource>().Play();
            }
    }

    public void PlaySniperReloadSound()
    {
        StartCoroutine(SniperReload());
    }

    IEnumerator SniperReload()
    {
        // Plays each clip in reloadSounds back to back after a 0.5 s delay, or the single
        // gunReload clip if the array is empty.
        if (rsLength > 0)
        {
            yield return new WaitForSeconds(.5f);

            for (int i = 0; i < rsLength; i++)
            {
                LevelManagerScript.Instance.gunReloadSrc.clip = reloadSounds[i];
                LevelManagerScript.Instance.gunReloadSrc.Play();

                yield return new WaitForSeconds(reloadSounds[i].length);
            }
        }
        else
        {
            LevelManagerScript.Instance.gunReloadSrc.clip = gunReload;
            LevelManagerScript.Instance.gunReloadSrc.Play();

            yield return new WaitForSeconds(gunReload.length);
        }
        yield return new WaitForEndOfFrame();
        // Firing is allowed again only after every reload clip has finished.
        LevelManagerScript.Instance.canFire = true;
    }
}
