/*
 * Runs the precision-shooting mode. It handles menu navigation, level and weapon choice, round
 * setup from a PrecisionLevel and the spawned gun's GunScript, shot scoring, reloading, a
 * countdown, round results saved to PlayerPrefs, and ad, vibration and leaderboard calls. A round
 * starts when SelectWeapon runs with passSelectWeapon set. FireBullet then spends numberOfBullets
 * and clipSize, ReloadWeapon and ReloadFinished refill the clip, and the last bullet or a zero
 * timer ends the round. FireBullet shares scores, hitOrMiss, scoreCtrl and currentScore with every
 * path that replays or leaves a round, and each such path clears them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;


/// <summary>
/// Scene component; Awake publishes it as Instance and applies the saved sound-effects setting
/// before Start runs.
/// </summary>
public class LevelManagerScript : MonoBehaviour {

    /// <summary>
    /// Points at the last LevelManagerScript whose Awake ran.
    /// </summary>
    public static LevelManagerScript Instance;
    /// <summary>
    /// When true, the leaderboard ID differs and banners, interstitials and the reward-video offer
    /// are skipped.
    /// </summary>
    public bool _pro;

   
    public Color defaultTextColor;

    public UIScript uiScritp;

    public Toggle vibrationToggle;

    public AudioClip gunUp;
    public AudioClip rifleUp;

    public AudioClip[] shellDropSounds;
    /// <summary>
    /// Shell-drop clip picked from shellDropSounds by the level band in SelectPrecisionLevel,
    /// played half a second after each visible shot.
    /// </summary>
    AudioClip shellDropSound;
    public AudioSource bulletFallingSrc;

    /// <summary>
    /// Set per round in SelectWeapon: gunUp for levelScale 1, rifleUp for 2 and 3.
    /// </summary>
    [HideInInspector]
    public AudioClip weaponUpSound;
    public AudioClip nextButtonAudio;



    public Color defaultScoreColor;
    public GameObject cloudManager;
    public ParticleSystem smokeParticles;
    public GameObject starParticles;
    public Text bulletsLeft;
    public Sprite[] bulletMarkGraphics;
    public GameObject sceneImage;
    public Sprite[] targetGraphics;


    public GameObject SceneBG;
    public GameObject touchPad; //base touch pad
    public Button reloadButton; //button reload
    public Button fireButton; //button fire
    public Transform aimPos; //to aimed position
    public GameObject aim;   // aim
    Transform gunBarrel;     // gun barrel
    public GameObject[] bulletShells;   // prefabs of shells
    GameObject bulletShell;   // prefab of the bullet shell
    Transform shellEjectPos;   // position where the shell will be ejecte

    public Slider sensitivitySlider;
    /// <summary>
    /// Rounds left in the current clip; FireBullet counts it down and ReloadFinished refills it.
    /// </summary>
    int clipSize;
    /// <summary>
    /// Shots left in the whole round, taken from the level's numberOfAmmo; the round-over
    /// evaluation runs when it reaches 0.
    /// </summary>
    int numberOfBullets;
    /// <summary>
    /// Full clip capacity from GunScript.clipSize; it caps every refill and is the right-hand
    /// number of the bullet display.
    /// </summary>
    int staticClipSize;
    public Text bulletDisplay;
    [HideInInspector]
    public bool canFire;
    public GameObject[] weapons;
    public GameObject chooseWeaponMenu;
    public GameObject selectPrecisionLevels;
    public GameObject gameUI;
    /// <summary>
    /// True from ReloadWeapon until ReloadFinished; while set, pulling the trigger on an empty gun
    /// plays no click.
    /// </summary>
    bool reloading;

    /// <summary>
    /// Starting at -80 means the 80-second gap in _ReklameSet1 is already met at scene start, since
    /// 0 - (-80) = 80.
    /// </summary>
    float lastTimeAd1WasUsed = -80f;



    float recoil;
    [HideInInspector]
    public GunScript gunScript;
    GameObject gunFlash;
    AudioClip gunShot;
    AudioClip gunReload;
    AudioClip noAmmo;
    AudioSource gunShotSrc;
    [HideInInspector]
    public AudioSource gunReloadSrc;


    /// <summary>
    /// Whether burst fire is in use; EnableRafal sets it to the toggle state for burst-capable
    /// guns.
    /// </summary>
    private bool hasRafal;
    public Toggle rafalFireToggle;
    /// <summary>
    /// Loop flag for FireRafal; clearing it ends the burst at the loop's next check.
    /// </summary>
    bool fireRafal;
    float fireRate;
    float reloadTime;
    float spreadRadius;
    /// <summary>
    /// Gate that limits the empty-gun click to one per second; EnableNoAmmoAudio and ReloadWeapon
    /// set it again.
    /// </summary>
    bool playNoAmmoAudio;

    /// <summary>
    /// Used only by ChangeComboAndScore, capped at 9.
    /// </summary>
    int combo;
    public Text comboDisplay;
    int score;
    public Text scoreDisplay;
    public GameObject particles;


    //tumbleweed
    public GameObject tumbleWeed;

    /// <summary>
    /// Only the value 5 changes anything here: SelectGameMode clears passSelectWeapon for it.
    /// </summary>
    int gameMode;

    [Header("PrecisionMode")]
    public Sprite[] backgrounds;
    //Text ROUND OVER SCREEN
    public Text roundOverLevelName;
    public Text[] bestScoreDisplay;
    public Text[] distanceDisplays;
    //PrecisionCanvas
    public Text levelNameDisplay;
    public Text roundOverCurrentScoreDisplay;
    public Text roundOverReqScoreDisplay;
    /// <summary>
    /// Set true in SelectWeapon and not cleared here; it selects the scored single-shot path in
    /// FireBullet and the clip-capping rule in ReloadFinished.
    /// </summary>
    bool precission;
    public GameObject precisionTarget;
    public Camera precisionCamera;
    [HideInInspector]
    public PrecisionLevel[] levels;
    public GameObject bulletMark;
    public GameObject targetPreview;
    public GameObject breathBar;

    /// <summary>
    /// Level target total and the running sum of hit values; they are compared after rounding
    /// currentScore to 2 decimals.
    /// </summary>
    float requiredScore;
    float currentScore;
    public GameObject roundOver;
    public GameObject scoreHolder;
    /// <summary>
    /// Per-shot labels and values, sized to the level's ammo when a round starts and grown by 2 for
    /// the reward shots; scoreCtrl is the next row to write.
    /// </summary>
    string[] hitOrMiss;
    float[] scores;
    int scoreCtrl;
    public Text levelStatusDisplay;
    public float targetYoffset;

    /// <summary>
    /// Seconds left; TimeCoroutine counts it down and the reward adds 5.
    /// </summary>
    int time;
    public GameObject timerHolder;
    public Text timer;

    //PROJECTILE MODE
    int numberOfProjectiles;
    /// <summary>
    /// Raised on every precision hit so each new mark sorts above the earlier ones; reset to 0 per
    /// round.
    /// </summary>
    int bmarkSortOrder;

    //Notification
    public GameObject notificationMenu;
    /// <summary>
    /// Allows the automatic reload when the clip empties; cleared at round end so the gun stays
    /// empty, and set again for the reward shots.
    /// </summary>
    bool shouldReload;
    /// <summary>
    /// Failed rounds in a row. Reaching 3 with a reward video ready opens the video offer. A pass,
    /// a claimed bonus or PlayNextPrecisionLevel resets it.
    /// </summary>
    int numberOfFails;

    public GameObject videoAdMenu;
    [HideInInspector]
    public bool hasRewardVideo;
    public GameObject afterRewardVideo;



    //main menu
    public GameObject mainMenu;
    public GameObject settingsMenu;
    public GameObject infoMenu;
    public GameObject exitMenu;
    public GameObject freeOffersMenu;


    [HideInInspector]
    public int selectedWeapon;

    public GameObject nextButton;

    [HideInInspector]
    public GameObject linearTargets;

    [HideInInspector]
    public GameObject ballons;

    [HideInInspector]
    public GameObject zombies;

    [HideInInspector]
    public GameObject rotatingTargets;

    [HideInInspector]
    public GameObject duckTargets;

    [HideInInspector]
    public GameObject whackAMole;

    /// <summary>
    /// When false, SelectWeapon only records the weapon and opens the level list; when true, it
    /// starts a round with that weapon.
    /// </summary>
    [HideInInspector]
    public bool passSelectWeapon;

    //DATA
    string leaderboardID;
    [HideInInspector]
    public int precisionLevelID;
    /// <summary>
    /// 0 means on and 1 means off, so an unset PlayerPrefs key (read as 0) leaves vibration on.
    /// </summary>
    [HideInInspector]
    public int vibrationOn;
    [HideInInspector]
    public GameObject gun;
    float currScore;
    /// <summary>
    /// 1, 2 or 3 picks the pistol, rifle or sniper level list, the camera formula, shell prefab,
    /// raise sound and target-bounds rule; set through GetGunLevelScale.
    /// </summary>
    int levelScale;

    public GameObject selectPrecisionScroll;

    float hitValue;
    GameObject bmark;
    GameObject bShell;
    Vector2 projPos;


    /// <summary>
    /// Set when the countdown hits 0; the forced last shot then fires with no flash, shell or
    /// score, so it only closes the round.
    /// </summary>
    bool zeroTime;
    /// <summary>
    /// Keeps TimeCoroutine's countdown loop running; cleared when a round ends or is left.
    /// </summary>
    bool updateTime;

    public GameObject bonusTimeText1;
    public GameObject bonusTimeText;

    /// <summary>
    /// True while the two reward shots are in play; it colors their result rows red and holds back
    /// the interstitial.
    /// </summary>
    bool watchedVideo;

    //AUDIO
    public AudioSource roundOverSrc;
    public AudioSource revardVideoSrc;
    public AudioSource outdoorSrc;
    public Toggle effectsToggle;







    void Awake()
	{
        Instance = this;

		passSelectWeapon = GameModeSelection.PassSelection;

        // The chosen ID is used both by the score report and by LeaderBoardUI.
        if(_pro)
        {
            leaderboardID = "YOUR_PRO_LEADERBOARD_ID";
        }
        else
        {
            leaderboardID = "YOUR_LEADERBOARD_ID";
        }

        // Targets 60 frames per second, which also sets the pace of per-frame effects such as the
        // aim Lerp in Update.
        Application.targetFrameRate = 60;

        // gunReloadSrc has to be fetched before the mute block below sets its flag.
        gunReloadSrc = gameUI.GetComponent<AudioSource>();

        // The effects key stores 0 for on and 1 for off, so an unset key starts unmuted;
        // ChangeEffectStatus writes the same values and mutes the same sources.
        if (PlayerPrefs.GetInt("effects") == 0)
        {
            //unmuted
            effectsToggle.isOn = true;
            bulletFallingSrc.GetComponent<AudioSource>().mute = false;
            GetComponent<AudioSource>().mute = false;
            roundOverSrc.mute = false;
            gunReloadSrc.mute = false;
            revardVideoSrc.mute = false;
            outdoorSrc.mute = false;

            timer.gameObject.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            //muted
            effectsToggle.isOn = false;
            bulletFallingSrc.GetComponent<AudioSource>().mute = true;
            GetComponent<AudioSource>().mute = true;
            roundOverSrc.mute = true;
            outdoorSrc.mute = true;
            gunReloadSrc.mute = true;
            revardVideoSrc.mute = true;

            timer.gameObject.GetComponent<AudioSource>().mute = true;
        }

    }
	// Use this for initialization
	void Start () {

		playNoAmmoAudio = true;
        gameMode = 0;

      
		scoreCtrl = 0;

		bulletMark.transform.localScale = Vector2.one;
        // Time.timeScale is global across scenes, so it is forced back to normal speed on entry.
        Time.timeScale = 1f;
        notificationMenu.SetActive(false);


        // ShowBanner does nothing in the editor or the pro build.
        ShowBanner();

    }

    /// <summary>
    /// Reloads the scene at build index 1, discarding all round state held here.
    /// </summary>
    public void RESETLEVEL() {
        Application.LoadLevel(1);
    }
	// Update is called once per frame
	void Update () {
		// Moves the aim half the remaining distance toward aimPos every frame, so it trails the
		// touch point and settles within a few frames.
		aim.transform.position = Vector2.Lerp (aim.transform.position, aimPos.position, 0.5f);

		// Escape mirrors BackButton without its click sound, banner and music fade-in. The first
		// open overlay in this order is closed; only if none is open does it step back through
		// round over, game UI, level list and weapon list.
		if (Input.GetKeyDown (KeyCode.Escape)) {

            if (freeOffersMenu.activeSelf)
            {
                //from ClaimFreebiesWindow to MainMenu
                freeOffersMenu.SetActive(false);

            }
            else if (exitMenu.activeSelf)
            {
                //off exit menu
                exitMenu.SetActive(false);
            }
            else if (settingsMenu.activeSelf)
            {
                //from settings menu to main menu
                settingsMenu.SetActive(false);
            }
            else if (infoMenu.activeSelf)
            {
                //from info menu to main
                infoMenu.SetActive(false);
            }
            else if (mainMenu.activeSelf) {
				//from main menu open the exit menu
				exitMenu.SetActive (true);

                
			} else if (afterRewardVideo.activeSelf)
            {
                //from afterVideoAd Menu
                afterRewardVideo.SetActive(false);
                // Backing out of the after-video screen still grants the two bonus shots.
                ClaimBonusAfterVideo();

            } else if (videoAdMenu.activeSelf)
            {
                //menu Video Ad
                SkipWatchingVideo();

            }
            else {
				//off Coroutines
				StopCoroutine (DeactivateFlash ());
				StopCoroutine (HideWeapon ());
				StopCoroutine ("AfterRecoil");
				starParticles.SetActive (false);
				sceneImage.SetActive (false);
				// This check is not exclusive: if gameUI is still active, the gameUI branch below
				// also runs on the same press.
				if (roundOver.activeSelf) {
					roundOver.SetActive (false);
					selectPrecisionLevels.SetActive (true);
					updateTime = false;
					zeroTime = false;
					// Puts the results list back at its starting anchor.
					scoreHolder.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (166.75f, -858f);
					// The loop starts at 2 so the target's first two children stay; bullet marks
					// parented in FireBullet come after them.
					for (int i = 2; i < precisionTarget.transform.childCount; i++) {
						Destroy (precisionTarget.transform.GetChild (i).gameObject);
					}
					precisionTarget.transform.position = new Vector3 (precisionTarget.transform.position.x, precisionTarget.transform.position.y, 1f);
					System.Array.Clear (scores, 0, scores.Length);
					currentScore = 0;
					scoreCtrl = 0;
					starParticles.SetActive (false);
					scoreHolder.GetComponent<RectTransform> ().sizeDelta = new Vector2 (332f, 0f);
					// Hides as many result rows as the level's ammo count.
					for (int i = 0; i < levels [precisionLevelID].numberOfAmmo; i++) {
						scoreHolder.transform.GetChild (i).gameObject.SetActive (false);
					}
                    // With passSelectWeapon set, picking a weapon from here starts a round
                    // straight away.
                    passSelectWeapon = true;

                    ShowBanner();

                }
				if (gameUI.activeSelf) {
					gameUI.SetActive (false);
					StopAllCoroutines (); // the round's timer, burst and recoil stop when it is left
					selectPrecisionLevels.SetActive (true);
					chooseWeaponMenu.SetActive (false);
					precisionTarget.SetActive (false);
					passSelectWeapon = false;
                    System.Array.Clear(scores, 0, scores.Length);
                    currentScore = 0;
                    scoreCtrl = 0;
                    for (int i = 2; i < precisionTarget.transform.childCount; i++)
                    {
                        Destroy(precisionTarget.transform.GetChild(i).gameObject);
                    }

                    CheckPrecisionLevelsScore();
					ShowBanner();


				} else if (selectPrecisionLevels.activeSelf) {
					gameUI.SetActive (false);
					selectPrecisionLevels.SetActive (false);
					chooseWeaponMenu.SetActive (true);
					precisionTarget.SetActive (false);
					passSelectWeapon = false;
				} else if (chooseWeaponMenu.activeSelf) {
					// From the weapon list, Escape loads scene 0 and hides the banner.
					Application.LoadLevel (0);
					if (!Application.isEditor) {
						using (AndroidJavaClass obj_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
							using (AndroidJavaObject obj_Activity = obj_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
								obj_Activity.Call ("HideBanner", "");
							}
						}
					}
				} else if (notificationMenu.activeSelf) {
					notificationMenu.SetActive (false);
					selectPrecisionLevels.SetActive (true);
				}

				// Whichever branch ran, the spawned gun is removed and the backdrop and clouds are
				// reset.
				if (gun != null) {
					Destroy (gun);
				}
				SceneBG.SetActive (true);
				cloudManager.GetComponent<CloudManagerScript>().ClearSkies ();
				
			}
		}
		else if (Input.GetKeyDown (KeyCode.Space)) {
			// Space behaves like the fire button; FireBullet itself checks canFire.
			FireBullet ();
		} else if (Input.GetKeyDown (KeyCode.R)) {
			// R reloads only while the reload button is interactable. ReloadWeapon clears that and
			// ReloadFinished restores it, so a reload cannot start again partway through.
			if(reloadButton.interactable)
            {
                ReloadWeapon();
            }
			
		}
	}

    /// <summary>
    /// Records the chosen level, sets the backdrop and shell sound for its band, and opens the
    /// notification; the round starts later from PassLevelNotification.
    /// </summary>
    public void SelectPrecisionLevel(int _levelID)
    {
        // The first-start interstitial is shown at most once, tracked by a static flag in
        // GameModeSelection, and only in the non-pro build; the flag is also set in the editor,
        // where the call is skipped.
        if (GameModeSelection.shownFirstStartAd == false)
        {
            if (_pro == false)
            {
                //pokazi prvo startaj reklama interst za ova tri modi
                if (!UnityEngine.Application.isEditor)
                {
                    using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            obj_Activity.Call("reklama_Home", "");
                        }
                    }
                }

                GameModeSelection.shownFirstStartAd = true;
            }
        }

        //set target object
        precisionLevelID = _levelID;

        //turn of star particles
        starParticles.SetActive(false);
        roundOver.SetActive(false);

        //mission 1 to 10 is for rifle
        if (_levelID < 10)
        {
            // Bands by zero-based ID: 0–9 use the first backdrop and shell sound, 10–19 the
            // second, 20 and up the third. For example, ID 14 (shown as Level 15) takes index 1.
            sceneImage.GetComponent<Image>().sprite = backgrounds[0];

            sceneImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1f, 22f);
            sceneImage.GetComponent<RectTransform>().sizeDelta = new Vector2(2048, 1024);
            sceneImage.GetComponent<RectTransform>().localScale = new Vector2(0.7f, 0.7f);

            shellDropSound = shellDropSounds[0];
        }
        else if (_levelID >= 10 && _levelID < 20)
        {
            sceneImage.GetComponent<Image>().sprite = backgrounds[1];

            sceneImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 28f);
            sceneImage.GetComponent<RectTransform>().sizeDelta = new Vector2(2048, 1024);
            sceneImage.GetComponent<RectTransform>().localScale = new Vector2(0.7f, 0.7f);

            shellDropSound = shellDropSounds[1];
        }
        else
        {
            sceneImage.GetComponent<Image>().sprite = backgrounds[2];

            sceneImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-19f, 21f);
            sceneImage.GetComponent<RectTransform>().sizeDelta = new Vector2(2048, 1024);
            sceneImage.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
            shellDropSound = shellDropSounds[2];
        }

        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();

        //Open Notification
        notificationMenu.SetActive(true);

        //Set Vibration
        vibrationOn = PlayerPrefs.GetInt("vibrationOn");
        // The toggle is synced to the saved value every time a level is picked.
        if (vibrationOn == 0)
        {
            //On
            vibrationToggle.isOn = true;
        }
        else
        {
            //Off
            vibrationToggle.isOn = false;
        }
    }

    

    /// <summary>
    /// Forces passSelectWeapon so that the SelectWeapon call below starts the round with the weapon
    /// already chosen, instead of reopening the level list.
    /// </summary>
    public void PassLevelNotification()
    {
        //pass selectWeapon
        passSelectWeapon = true;
        //select weapon
        SelectWeapon(selectedWeapon);

        // Star particles appear only on IDs below 10.
        if(precisionLevelID < 10)
        {
            starParticles.SetActive(true);
        }
        
        notificationMenu.SetActive(false);
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Opens the weapon list for the given mode.
    /// </summary>
    public void SelectGameMode(int _mode)
    {
        gameMode = _mode;

        //needed to pull up the select weapon window if the level was failed
        if(gameMode == 5)
        {
            passSelectWeapon = false;
        }

        //opens On the Menu to select the weapon
        chooseWeaponMenu.SetActive(true);
    }
    /// <summary>
    /// Records the weapon. With passSelectWeapon set, it builds a full round: target and camera
    /// from the level's distance, a fresh gun from weapons[ID], ammo and score arrays, timer,
    /// controls, and an empty clip waiting for the first reload. Otherwise it only refreshes and
    /// shows the level list for that weapon.
    /// </summary>
    public void SelectWeapon(int ID)
    {
        //select weapon
        selectedWeapon = ID;

        // Needs levels already filled by CheckPrecisionLevelsScore, since precisionLevelID indexes
        // it below.
        if (passSelectWeapon)
        {
            uiScritp.MusicFadeOut();

            // Saves the weapon as the last one viewed.
            PlayerPrefs.SetInt("lastLookedWeapon", ID);
            watchedVideo = false;

            zeroTime = false;
            roundOver.SetActive(false);
            sceneImage.SetActive(true);
            currentScore = 0f;
            shouldReload = true;

            //start cloud manager
            cloudManager.gameObject.GetComponent<CloudManagerScript>().GenerateCloud();

            //set precision target
            precisionTarget.SetActive(true);
            // Random.Range with ints excludes the upper bound, so any targetGraphics entry can be
            // picked.
            precisionTarget.GetComponent<SpriteRenderer>().sprite = targetGraphics[UnityEngine.Random.Range(0, targetGraphics.Length)];

            //PreviewTarget
            targetPreview.SetActive(true);
            
            aim.transform.localScale = new Vector2(0.75f, 0.75f);

            if (precisionLevelID < 10)
            {
                starParticles.SetActive(true);
            }


            precission = true;

            // Sensitivity resets to 1 each round; the slider is only shown for levelScale 3.
            sensitivitySlider.value = 1f;

            float calcPos = 0f;

            float lerp = 0f;
            float zoomCamera = 0f;
            float zoom = 0f;


            // Each scale maps the level's targetDistance to lerp, near 1 at the shortest distance
            // and near 0 at the longest, then places and sizes target and camera linearly. Scale 1
            // at distance 5.1 gives lerp 1, target scale 0.75, height -0.85 and camera size 1.4.
            // At distance 100 these become about 0.25, 0.85 and 0.45.
            if (levelScale == 1)
            {
                lerp = (100.1f - levels[precisionLevelID].targetDistance) / 95f;
                zoomCamera = lerp * 0.5f + 0.25f;
                calcPos = lerp * -1.7f + 0.85f;



                zoom = lerp * 0.95f + 0.45f;

                bulletShell = bulletShells[0];

                sensitivitySlider.gameObject.SetActive(false);
                weaponUpSound = gunUp;

            }
            else if (levelScale == 2)
            {
                // Scale 2 at distance 75.1 gives lerp 1, target scale 0.375, height 0.75 and
                // camera size 0.7; at distance 200 these become about 0.125, 1.26 and 0.2255.
                lerp = (200.1f - levels[precisionLevelID].targetDistance) / 125f;
                zoomCamera = lerp * 0.25f + 0.125f;
                calcPos = lerp * -0.51f + 1.26f;



                zoom = lerp * 0.4745f + 0.2255f;

                bulletShell = bulletShells[1];

                sensitivitySlider.gameObject.SetActive(false);
                weaponUpSound = rifleUp;

            }
            else if (levelScale == 3)
            {
                // Scale 3 at distance 100.1 gives lerp 1, target scale 0.25, height 0.74 and
                // camera size 0.45; at distance 1000 these become about 0.03, 1.34 and 0.0556.
                lerp = (1000.1f - levels[precisionLevelID].targetDistance) / 900f;
                zoomCamera = lerp * 0.22f + 0.03f;
                calcPos = lerp * -0.6f + 1.34f;

                zoom = (lerp * 0.39444998f) + 0.05555f;

                bulletShell = bulletShells[1];

                sensitivitySlider.gameObject.SetActive(true);
                weaponUpSound = rifleUp;

            }


            // Target at z 1 and camera 7 units in front of it at the same height, so the target
            // stays centered for every distance.
            precisionTarget.transform.position = new Vector3(0f, calcPos, 1f);

            precisionCamera.transform.position = new Vector3(0f, calcPos, precisionTarget.transform.position.z - 7f);
            precisionCamera.orthographicSize = zoom;

            precisionTarget.transform.localScale = new Vector3(zoomCamera, zoomCamera, 1f);

            //Recalculate the border to the camera view for moving target -->sniper level 21, pistol and rifle level 31 and beyond
            if (levelScale == 3 && precisionLevelID > 19)
            {
                precisionTarget.GetComponent<PrecisionTargetScript>().CalculateBounds();
            }
            else if (levelScale == 1 || levelScale == 2)
            {
                if (precisionLevelID > 29)
                {
                    precisionTarget.GetComponent<PrecisionTargetScript>().CalculateBounds();
                }
            }



            //create gun
            
            gun = Instantiate(weapons[ID]) as GameObject;

            gun.transform.localScale = new Vector2(1f, 1f);

            gunScript = gun.GetComponent<GunScript>();




            //Breath bar
            breathBar.SetActive(true);
            // The breath-bar animation speed follows the level's breathMultiplier.
            breathBar.transform.GetChild(0).GetComponent<Animator>().speed = levels[precisionLevelID].breathMultiplier;

            //get variables from the selected level
            numberOfBullets = levels[precisionLevelID].numberOfAmmo;
            requiredScore = levels[precisionLevelID].reqScore;
            bulletsLeft.text = numberOfBullets.ToString();

            //refresh levelName
            levelNameDisplay.text = "Level" +"\n"+ (precisionLevelID + 1);
            //round over level name
            roundOverLevelName.text = "Level " + (precisionLevelID + 1);


            scoreDisplay.text = "0";


            //set array range for the scores
            scores = new float[numberOfBullets];
            hitOrMiss = new string[numberOfBullets];

            //set combo to show required 
            comboDisplay.transform.parent.GetComponent<Text>().text = "Required";
            // Shows progress as current/required, for example 0.00/45.00 before the first hit.
            comboDisplay.GetComponent<Text>().text = "0.00" + "/" + requiredScore.ToString("0.00");

            aim.SetActive(false);

            //Create timer

            if (levels[precisionLevelID].useTimer)
            {
                timerHolder.SetActive(true);

                time = levels[precisionLevelID].time;
                timer.text = time.ToString();
                updateTime = false;
                // The countdown does not start here; TimeCoroutine first waits for the gun's
                // startup reload.
                StartCoroutine(TimeCoroutine());
            }
            else
            {
                timerHolder.SetActive(false);
                updateTime = false;
            }

            //turn off scene BG;
            SceneBG.SetActive(false);

			//Flurry reporting

			ReportSelectedWeaponToFlurry();

            //load gun variables
            recoil = gunScript.recoilMultiplier;
            // staticClipSize keeps the full capacity while clipSize is zeroed further down.
            staticClipSize = clipSize = gunScript.clipSize;

            gunBarrel = gunScript.gunBarrel.transform;

            // Empty until the startup reload fills the clip and lets it fire.
            canFire = false;


            chooseWeaponMenu.SetActive(false);
            gameUI.SetActive(true);


            shellEjectPos = gunScript.shellEjectPos;
            gunReload = gunScript.gunReload;
            gunShot = gunScript.gunShot;
            noAmmo = gunScript.noAmmo;
            // The gun's own AudioSource plays the empty-gun click and gets the effects setting
            // here, because ChangeEffectStatus does not touch it.
            gunShotSrc = gun.GetComponent<AudioSource>();

            if (effectsToggle.isOn == true)
            {
                gunShotSrc.mute = false;
            }
            else
            {
                gunShotSrc.mute = true;
            }


            gunFlash = gunScript.gunFlash;



            reloadTime = gunScript.reloadTime;
            hasRafal = gunScript.rafal;
            spreadRadius = gunScript.spreadRadius;


            gunFlash.transform.position = gunScript.gunBarrel.transform.position;

            fireRate = gunScript.fireRate;


            numberOfProjectiles = gunScript.numberOfProjectiles;

            //play round begin
            if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.35f)//iPAd 4/3
            {
                // Aspect windows: 1.30–1.35 contains 4:3 (1.333) and 1.76–1.78 contains 16:9
                // (1.778); any other aspect plays the generic StartRound.
                gameUI.GetComponent<Animator>().Play("StartRound43", 0, 0f);
            }
            else if (Camera.main.aspect > 1.76f && Camera.main.aspect < 1.78f)//HTC ONE Titanium 16/9
            {
                gameUI.GetComponent<Animator>().Play("Start_Round_16_9", 0, 0f);
            }
            else
            {
                gameUI.GetComponent<Animator>().Play("StartRound", 0, 0f);
            }

            bulletMark.GetComponent<SpriteRenderer>().sortingOrder = 0;



            gunFlash.SetActive(false);


            // Burst-capable guns disable the tap fire button, and only guns that also allow single
            // shots get the toggle; EnableRafal below then reconciles both with the toggle state.
            if (hasRafal && !gunScript.onlyRafal)
            {
                fireButton.enabled = false;
                rafalFireToggle.gameObject.SetActive(true);
			}
			else if (hasRafal && gunScript.onlyRafal)
			{
				fireButton.enabled = false;
				rafalFireToggle.gameObject.SetActive(false);
			}
			else
            {
                fireButton.enabled = true;
                rafalFireToggle.gameObject.SetActive(false);
            }

            // Guns without useAim shoot where the barrel points, so FireBullet uses gunBarrel
            // instead of the aim.
            if (gunScript.useAim)
            {
                aim.SetActive(true);
            }
            else
            {
                aim.SetActive(false);
                gunBarrel = gunScript.gunBarrel.transform;


            }
            EnableRafal();

            // Starts with an empty clip, so the display reads 0 / capacity and canFire stays false
            // until ReloadFinished.
            clipSize = 0;

            UpdateBulletDisplay();

            touchPad.SetActive(true);

            bmarkSortOrder = 0;


            // The banner is hidden during play in the non-pro build.
            if (!Application.isEditor)
            {
                if (_pro == false)
                {
                    using (AndroidJavaClass obj_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject obj_Activity = obj_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            obj_Activity.Call("HideBanner", "");
                        }
                    }
                }

            }

        }
        else
        {
            //refresh sound
            GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
            GetComponent<AudioSource>().Play();

            // Without passSelectWeapon, picking a weapon only rebuilds the level list for it and
            // shows it.
            CheckPrecisionLevelsScore();

            chooseWeaponMenu.SetActive(false);
            selectPrecisionLevels.SetActive(true);
        }



    }

    /// <summary>
    /// Must run before CheckPrecisionLevelsScore and SelectWeapon, which both branch on levelScale.
    /// </summary>
    public void GetGunLevelScale(int _levelScale)
    {
        levelScale = _levelScale;
    }

    /// <summary>
    /// Rebuilds the level list for the selected weapon and class. It locks every level but the
    /// first, loads levels from GameModeSelection by levelScale, and writes distances. It unlocks
    /// levels whose "gun…level…" key is 1 and shows their best scores, then reports the total
    /// score.
    /// </summary>
    void CheckPrecisionLevelsScore()
    {
        // Starts at 1, so level 0 is never locked; child 3 of each level button is shown while
        // locked and hidden again below for unlocked levels.
        for (int i = 1; i < bestScoreDisplay.Length; i++)
        {
            bestScoreDisplay[i].transform.parent.GetComponent<Button>().interactable = false;//bestScoreDisplay[i].transform.parent GRE DA SE DIABLUVAAT LEVELSITE + GRE CRINO DUGME
            bestScoreDisplay[i].transform.parent.GetChild(3).gameObject.SetActive(true);

        }

        // Level 0's best score is read outside the loop because the loop starts at 1.
        currScore = PlayerPrefs.GetFloat("bestScoreGun" + selectedWeapon + "level" + 0);


        // A best score of 0 shows as blank, so a level never passed shows nothing.
        if (currScore != 0)
        {
            bestScoreDisplay[0].text = currScore.ToString("0.00");
        }
        else
        {
            bestScoreDisplay[0].text = string.Empty;
        }

        //create levels
        levels = new PrecisionLevel[1];
        if (levels.Length > 0)
        {
            Array.Clear(levels, 0, levels.Length);
        }
        //add levels 
        if (levelScale == 1)
        {
            // Pistol and rifle lists use a grid 1557 high and switch entries 30 onward back on;
            // the sniper branch uses 941 and hides them.
            levels = new PrecisionLevel[GameModeSelection.pistolLevels.Length];
            levels = GameModeSelection.pistolLevels;

            //Change RECT TRANSFORM OF Grid
            distanceDisplays[0].transform.parent.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(868, 1557);

            //false da gi izbrise 50tiot
            if (distanceDisplays[49].gameObject.activeInHierarchy == false)
            {
                for (int i = 30; i < distanceDisplays.Length; i++)
                {

                    //none active

                    distanceDisplays[i].transform.parent.gameObject.SetActive(true);
                }
            }

        }
        else if (levelScale == 2)
        {
            levels = new PrecisionLevel[GameModeSelection.rifleLevels.Length];
            levels = GameModeSelection.rifleLevels;
            //Change RECT TRANSFORM OF Grid
            distanceDisplays[0].transform.parent.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(868, 1557);

            if (distanceDisplays[49].gameObject.activeInHierarchy == false)
            {
                for (int i = 30; i < distanceDisplays.Length; i++)
                {
                    //none active

                    distanceDisplays[i].transform.parent.gameObject.SetActive(true);
                }
            }




        }
        else if (levelScale == 3)
        {
            // The sniper list shows only the first 30 entries.
            levels = new PrecisionLevel[GameModeSelection.sniperLevels.Length];
            levels = GameModeSelection.sniperLevels;
            //Change RECT TRANSFORM OF Grid
            distanceDisplays[0].transform.parent.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(868, 941f);

            if (distanceDisplays[49].gameObject.activeSelf == true)
            {
                for (int i = 30; i < distanceDisplays.Length; i++)
                {

                    //to disable all unneeded levels
                    distanceDisplays[i].transform.parent.gameObject.SetActive(false);
                }
            }




        }


        // Distance text is the level's targetDistance followed by "m", for example 25m.
        distanceDisplays[0].text = string.Empty + levels[0].targetDistance + "m";

        for (int i = 1; i < levels.Length; i++)
        {
            //RESET TO NONE TEXT
            bestScoreDisplay[i].text = string.Empty;

            //ADD DISTANCE
            distanceDisplays[i].text = string.Empty + levels[i].targetDistance + "m";

            // A level counts as unlocked once the level before it was passed with this weapon,
            // which writes this key in FireBullet.
            if (PlayerPrefs.GetInt("gun" + selectedWeapon + "level" + i) == 1)
            {
                bestScoreDisplay[i].transform.parent.GetComponent<Button>().interactable = true;
                bestScoreDisplay[i].transform.parent.GetChild(3).gameObject.SetActive(false);

                //REFRESH SCORES
                currScore = PlayerPrefs.GetFloat("bestScoreGun" + selectedWeapon + "level" + i);

                if (currScore != 0)
                {
                    bestScoreDisplay[i].text = currScore.ToString("0.00");
                }



            }
        }

        // Every refresh of the list also reports the total to the leaderboard.
        ReporScoreToPlayServices();
    }


    /// <summary>
    /// Handles one trigger pull. With canFire set, it plays the shot effects unless the timer
    /// forced this shot. In precision mode it then scores against the target and, on the last
    /// bullet, evaluates the round; in other modes it hits colliders at the aim or barrel. Without
    /// canFire it can only play the empty click.
    /// </summary>
    public void FireBullet()
    { 
        if (canFire)
        {

			if (!zeroTime) {

				scoreDisplay.color = defaultScoreColor;

				bShell = Instantiate (bulletShell, shellEjectPos.position, Quaternion.identity) as GameObject;
				// Shell impulse is right by 0.75–1.5 plus up by 1, times 16–18; for example, (1,
				// 1) × 17 gives (17, 17). The shell is destroyed after 1.5 s.
				bShell.GetComponent<Rigidbody2D> ().AddForce ((Vector2.right * UnityEngine.Random.Range (0.75f, 1.5f) + Vector2.up) * UnityEngine.Random.Range (16f, 18f), ForceMode2D.Impulse);
				Destroy (bShell, 1.5f);

				//gunshot audio
				GetComponent<AudioSource> ().clip = gunShot;
				GetComponent<AudioSource> ().Play ();

				//bullet shell falling
				Invoke ("PlayBulletFallingAudio", 0.5f);



				gunFlash.SetActive (true);

				//smokeparticles
				smokeParticles.transform.position = new Vector3 (gunBarrel.position.x, gunBarrel.position.y, -5f);
				// Int Random.Range excludes the max, so 2 to 4 smoke particles are emitted; z -5
				// places them in front.
				smokeParticles.Emit (UnityEngine.Random.Range (2, 5));



				// The flash is visible for one frame before DeactivateFlash hides it.
				StartCoroutine (DeactivateFlash ());
			}
            // Scored only while round bullets remain; this also covers the timer-forced shot.
            if (precission && numberOfBullets > 0)
            {
                //vibration ON OFF
                if (!UnityEngine.Application.isEditor)
                {
                    // vibrationOn 0 means on; the phone vibrates once per scored shot.
                    if (vibrationOn == 0)
                    {
                        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        {
                            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                obj_Activity.Call("Vibrate", "");
                            }
                        }
                    }
                  
                }



                //sniper audio
                if (gun.tag == "Sniper")
                {
                    // Sniper guns lock firing after every shot; canFire stays false until it is
                    // set again, for example by ReloadFinished.
                    canFire = false;
                    gunScript.PlaySniperReloadSound();
                }

                // Levels 20 and up have a 1 in 15 chance per shot to roll a tumbleweed, if none is
                // already showing.
                if (precisionLevelID >= 20 && tumbleWeed.activeSelf == false)
                {
                    if (UnityEngine.Random.Range(0, 15) == 0)
                    {
                        gameUI.GetComponent<Animator>().Play("TumbleWeed", 1, 0f);
                    }
                }


                // The round counter drops for every shot, including misses and the forced timer
                // shot.
                numberOfBullets--;
                bulletsLeft.text = numberOfBullets.ToString();
                //VAROVNA POGODKA				
                Collider2D hit = Physics2D.OverlapCircle(gunBarrel.position, 0.001f);
                // The hit test is a 0.001-radius circle at the barrel position, so any collider
                // there counts, but only one named PrecisionTarget is scored.
                if (hit != null)
                {
                    //create bullet mark
                    bmarkSortOrder++;
                    // Marks are parented to the target so they move with it and are destroyed with
                    // its extra children on replay. A hit on another collider writes no row for
                    // this shot.
                    if (hit.name == "PrecisionTarget" && !zeroTime)
                    {
                        bmark = Instantiate(bulletMark,  new Vector3 (gunBarrel.position.x, gunBarrel.position.y, hit.gameObject.transform.position.z), Quaternion.identity) as GameObject;
                        bmark.transform.SetParent(precisionTarget.transform);
                        bmark.transform.localScale = new Vector2(1.5f, 1.5f);
                        bmark.GetComponent<SpriteRenderer>().sprite = bulletMarkGraphics[UnityEngine.Random.Range(0, bulletMarkGraphics.Length)];
                        bmark.GetComponent<SpriteRenderer>().sortingOrder = bmarkSortOrder;

                        // The value falls linearly from 10 at the collider's bounds center to 0 at
                        // a distance equal to its x half-width. For example, extents.x 0.5 and
                        // distance 0.2 give 10 - 0.4 × 10 = 6. Farther out it goes negative and is
                        // recorded as a miss.
                        hitValue = 10f - (Vector2.Distance(gunBarrel.position, hit.bounds.center) / hit.bounds.extents.x * 10f);


                        if (hitValue > 0f)
                        {
                            scoreDisplay.text = hitValue.ToString("0.00");
                            scoreDisplay.color = Color.green;
                            currentScore += hitValue;

                            scores[scoreCtrl] = hitValue;
                            hitOrMiss[scoreCtrl] = "HIT";

                            comboDisplay.GetComponent<Text>().text = currentScore.ToString("0.00") + "/" + requiredScore.ToString("0.00");
                        }
                        else
                        {
                            scoreDisplay.text = "0";
                            scores[scoreCtrl] = 0f;
                            hitOrMiss[scoreCtrl] = "MISS";
                        }
                    }

                }
                else
                {
                    // Empty space is a MISS worth 0; a timer-forced shot leaves the row untouched.
                    if (!zeroTime)
                    {
                        scoreDisplay.text = "MISS";
                        scoreDisplay.color = Color.red;
                        scores[scoreCtrl] = 0f;
                        hitOrMiss[scoreCtrl] = "MISS";
                    }
                }




                // The last bullet closes the round: it fills the result list, stops the target and
                // aim, and decides pass or fail.
                if (numberOfBullets == 0)
                {
                    //stop rafling
                    fireRafal = false;
                    StopCoroutine(FireRafal());

                    bulletsLeft.text = string.Empty;

                    //tumbleweed
					if (precisionLevelID >= 20 && tumbleWeed.activeSelf == false) {
						// On the last shot the tumbleweed chance rises to 1 in 5.
						if (UnityEngine.Random.Range (0, 5) == 0) {
							gameUI.GetComponent<Animator> ().Play ("TumbleWeed", 1, 0f);
						}
					} 

					//arrange and pozishion the arrya of scores
					roundOverCurrentScoreDisplay.text = currentScore.ToString ("0.00");

					roundOverReqScoreDisplay.text = requiredScore.ToString ("0.00");

					// The result list is 49 units high per shot; for example, 12 shots give 588.
					scoreHolder.GetComponent<RectTransform> ().sizeDelta = new Vector2 (332f, scores.Length * 49f);

					//to desable all tetxs in the score holder
					for (int i = 0; i < scoreHolder.transform.childCount; i++) {
						scoreHolder.transform.GetChild (i).gameObject.SetActive (false);
					}

					//enable only thet mesured in the levels 10-20-50
					for (int i = 0; i < scores.Length; i++) {
						//to fill the marks from the array scores
						scoreHolder.transform.GetChild (i).gameObject.SetActive (true);
						//default color of score display
						scoreHolder.transform.GetChild (i).GetComponent<Text> ().color = defaultTextColor;

						// Numbers 1–9 are padded to 01–09 so they line up with 10 and above.
						if (i < 9) {
							scoreHolder.transform.GetChild (i).GetComponent<Text> ().text = "0" + (i + 1) + "\t-\t" + scores [i].ToString ("0.00") + "\t\t-\t" + hitOrMiss [i];
						} else {
							scoreHolder.transform.GetChild (i).GetComponent<Text> ().text = (i + 1) + "\t-\t" + scores [i].ToString ("0.00") + "\t\t-\t" + hitOrMiss [i];
						}
					}

					// After the reward, the last two rows are the bonus shots and are drawn in
					// red.
					if (watchedVideo) {
						scoreHolder.transform.GetChild (scores.Length - 1).GetComponent<Text> ().color = Color.red;
						scoreHolder.transform.GetChild (scores.Length - 2).GetComponent<Text> ().color = Color.red;
					}
					//stop reposition of the  target
					precisionTarget.GetComponent<PrecisionTargetScript> ().StopAllCoroutines ();

					//off  RAFALnistrojka if the weapon is level 16 and on
					rafalFireToggle.gameObject.SetActive (false);

					aim.SetActive (false);

					updateTime = false;
                    // Rounding to 2 decimals matches the 0.00 display, so a total of 44.996 shows
                    // as 45.00 and also passes a 45.00 requirement.
                    currentScore = (float)Math.Round(currentScore, 2);

                    if (currentScore >= requiredScore)
					{
						numberOfFails = 0;

						// Passing unlocks the next level for this weapon;
						// CheckPrecisionLevelsScore reads this key.
						PlayerPrefs.SetInt("gun" + selectedWeapon + "level" + (precisionLevelID + 1), 1);

						// The best score is only replaced by a higher total; an unset key reads as
						// 0, so the first pass always saves.
						if (currentScore > PlayerPrefs.GetFloat("bestScoreGun" + selectedWeapon + "level" + precisionLevelID))
						{
							PlayerPrefs.SetFloat("bestScoreGun" + selectedWeapon + "level" + precisionLevelID, currentScore);

						}

						levelStatusDisplay.text = "MISSION COMPLETED";
						levelStatusDisplay.color = Color.green;

						//turn ON next mission button
						nextButton.GetComponent<Button>().interactable = true;

					}
					else
					{

						//turn ON next mission button
						if (PlayerPrefs.GetInt("gun" + selectedWeapon + "level" + (precisionLevelID + 1)) == 1)
						{
							//ON
							nextButton.GetComponent<Button>().interactable = true;

						}
						else
						{
							// On a failed round, Next stays usable only if the next level was
							// unlocked earlier.
							nextButton.GetComponent<Button>().interactable = false;
						}
						// Failures count up across replays until a pass, a claimed bonus or
						// PlayNextPrecisionLevel.
						numberOfFails++;

						levelStatusDisplay.text = "MISSION FAILED";
						levelStatusDisplay.color = Color.red;


						//Flurry
						ReportLevelFailsToFlurry();

                    }

                    //check how many time the level failed for the video ad to start playing but only if the player didnt watc the video ad
                    if (numberOfFails >= 3 && _pro == false && hasRewardVideo == true)
                    {
                        // On the third fail in a row with a reward video ready, the round-over
                        // animation is held back and the offer opens instead. SkipWatchingVideo
                        // finishes the round later; ClaimBonusAfterVideo resumes it.
                        shouldReload = false;

                        //restart the number of fails because is a good practice
                        numberOfFails = 0;

                        //show ad
                        videoAdMenu.SetActive(true);

                        //show bonus time text
                        if (levels[precisionLevelID].useTimer)
                        {
                            bonusTimeText1.SetActive(true);
                        }
                        else
                        {
                            bonusTimeText1.SetActive(false);
                        }

                        //turn off breath bar animation fo the round over
                        breathBar.transform.GetChild(0).GetComponent<Animator>().enabled = false;

                        //turn off fire button
                        fireButton.interactable = false;

                    }
                    else
                    {
                        //turn ON ANIMATOR
                        gameUI.GetComponent<Animator>().enabled = true;

                        //round over animation
                        if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.35f)//iPAd 4/3
                        {
                            gameUI.GetComponent<Animator>().Play("EndRound43", 0, 0f);
                        }
                        else if (Camera.main.aspect > 1.76f && Camera.main.aspect < 1.78f)//HTC ONE Titanium 16/9
                        {
                            gameUI.GetComponent<Animator>().Play("End_Round_16_9", 0, 0f);
                        }
                        else
                        {
                            gameUI.GetComponent<Animator>().Play("RoundOver", 0, 0f);
                        }

                        // Keeps the last shot from starting an automatic reload.
                        shouldReload = false;

                        StartCoroutine(HideWeapon());

                        // Every finished round counts toward the interstitial.
                        ReklameSet1();



                    }

                }
                // Advances for every scored-path shot, so each shot keeps its own row.
                scoreCtrl++;


                // The gun is kicked up by 0.5–1 times recoil, then AfterRecoil lowers it in three
                // equal steps; with recoil 2 and a roll of 0.75, the kick is 1.5 and each step
                // 0.5.
                float yRecoilAmount = UnityEngine.Random.Range(0.5f, 1f);

                StopCoroutine("AfterRecoil");
                gun.transform.position = gun.transform.position + new Vector3(0, yRecoilAmount * recoil, 0);




                StartCoroutine(AfterRecoil(yRecoilAmount));

            }
            else if (!precission && numberOfProjectiles > 1)
            {
                if (aim.activeSelf)
                {
                    //create a multiple gun effect

                    for (int i = 0; i < numberOfProjectiles; i++)
                    {
                        // Each pellet lands in a square of side 2 × spreadRadius around the aim. A
                        // hit gets ReduceHP and a small mark parented to it.
                        projPos = aim.transform.position + new Vector3(UnityEngine.Random.Range(-spreadRadius, spreadRadius), UnityEngine.Random.Range(-spreadRadius, spreadRadius), 0);
                        Collider2D hit = Physics2D.OverlapPoint(projPos);

                        if (hit != null)
                        {
                            hit.SendMessage("ReduceHP");
                            bmark = Instantiate(bulletMark, projPos, Quaternion.identity) as GameObject;
                            bmark.transform.SetParent(hit.transform);
                            bmark.transform.localScale = new Vector2(0.35f, 0.35f);
                        }
                        else
                        {
                            // Any single missed pellet resets the combo, even if other pellets
                            // hit.
                            ChangeComboAndScore(0, 0);
                        }
                    }


                }
                else
                {

                    for (int i = 0; i < numberOfProjectiles; i++)
                    {
                        projPos = gunBarrel.position + new Vector3(UnityEngine.Random.Range(-spreadRadius, spreadRadius), UnityEngine.Random.Range(-spreadRadius, spreadRadius), 0);
                        Collider2D hit = Physics2D.OverlapPoint(projPos);

                        if (hit != null)
                        {
                            hit.SendMessage("ReduceHP");
                            bmark = Instantiate(bulletMark, projPos, Quaternion.identity) as GameObject;
                            bmark.transform.SetParent(hit.transform);
                            bmark.transform.localScale = new Vector2(0.35f, 0.35f);
                        }
                        else
                        {
                            ChangeComboAndScore(0, 0);
                        }
                    }


                }
            }
            else if (!precission && numberOfProjectiles == 1)
            {
                // One projectile goes to the aim when it is shown, otherwise to the barrel
                // position.
                if (aim.activeSelf)
                {

                    Collider2D hit = Physics2D.OverlapPoint(aim.transform.position);

                    if (hit != null)
                    {
                        hit.SendMessage("ReduceHP");
                        bmark = Instantiate(bulletMark, aim.transform.position, Quaternion.identity) as GameObject;
                        bmark.transform.SetParent(hit.transform);
                        bmark.transform.localScale = new Vector2(0.35f, 0.35f);
                    }
                    else
                    {
                        ChangeComboAndScore(0, 0);
                    }



                }
                else
                {

                    // Without the aim, the barrel's position is the shot point.
                    Collider2D hit = Physics2D.OverlapPoint(gunBarrel.position);

                    if (hit != null)
                    {
                        hit.SendMessage("ReduceHP");
                        bmark = Instantiate(bulletMark, gunBarrel.position, Quaternion.identity) as GameObject;
                        bmark.transform.SetParent(hit.transform);
                        bmark.transform.localScale = new Vector2(0.35f, 0.35f);
                    }
                    else
                    {
                        ChangeComboAndScore(0, 0);
                    }



                }
            }
            // Every fired shot uses a clip round in every mode; at 0 the gun locks.
            clipSize--;
            if (clipSize == 0)
            {
                canFire = false;

                //AUTO RELOAD
                if (gun != null)
                {
                    // shouldReload is false after the round ends, so an empty clip then stays
                    // empty.
                    if (shouldReload == true)
                    {
                        ReloadWeapon();
                    }
                }
            }
        }
        else if (!canFire && !reloading && playNoAmmoAudio)
        {
            // The click uses the gun's own source and is blocked for one second by
            // EnableNoAmmoAudio.
            playNoAmmoAudio = false;
            gunShotSrc.clip = noAmmo;
            gunShotSrc.Play();
            StartCoroutine(EnableNoAmmoAudio());
        }


        UpdateBulletDisplay();
    }

    /// <summary>
    /// Lets the empty-gun click play again one second after it last played.
    /// </summary>
    IEnumerator EnableNoAmmoAudio()
    {
        yield return new WaitForSeconds(1f);
        playNoAmmoAudio = true;
    }

    /// <summary>
    /// Starts the repeating FireRafal loop for burst guns. FireBullet still checks canFire, so
    /// shots that come during a reload are dropped.
    /// </summary>
    public void StartRafal()
    {
        if (hasRafal)
        {
            fireRafal = true;
            StartCoroutine(FireRafal());
        }
    }

	/// <summary>
	/// Clears the loop flag, so FireRafal exits after its current wait.
	/// </summary>
	public void StopRafal()
	{
		if (hasRafal)
		{
			fireRafal = false;
			StopCoroutine(FireRafal());
		}
	}

    /// <summary>
    /// Fires, then waits fireRate seconds, for as long as fireRafal stays set; fireRate 0.1 gives
    /// about 10 shots a second.
    /// </summary>
    IEnumerator FireRafal()
    {
        while (fireRafal)
        {
			FireBullet();


            yield return new WaitForSeconds(fireRate);
        }
    }

    /// <summary>
    /// Applies the burst toggle and plays the click sound. A gun with onlyRafal forces the toggle
    /// on. For any burst-capable gun, hasRafal follows the toggle and the tap fire button works
    /// only when the toggle is off. Other guns are left unchanged.
    /// </summary>
    public void EnableRafal()
    {
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();


        if (gunScript.rafal || gunScript.onlyRafal)
        {
            if (gunScript.onlyRafal)
            {
                rafalFireToggle.isOn = true;
                
            }
            hasRafal = rafalFireToggle.isOn;
            fireButton.enabled = !rafalFireToggle.isOn;
            

        }
        
		
    }

    /// <summary>
    /// Locks firing and the reload button, marks a reload in progress and re-arms the empty click.
    /// The clip is refilled only by ReloadFinished, so canFire stays false until that runs.
    /// </summary>
    public void ReloadWeapon()
    {
        playNoAmmoAudio = true;

        canFire = false;
        reloading = true;

        reloadButton.interactable = false;

        // An inactive gun, as after HideWeapon, gets no reload animation; the lock stays until
        // ReloadFinished runs.
        if (gun.activeSelf)
        {
            gun.GetComponent<GunScript>().goDown = true;
            gun.GetComponent<GunScript>().reloading = true;
            gun.GetComponent<GunScript>().ReloadW();
        }




    }

    /// <summary>
    /// Refills the clip. In precision mode the refill is the smaller of the round's bullets left
    /// and the full clip, so 3 left with a 5-round clip gives 3; with none left, clipSize stays as
    /// it is. Other modes always refill fully. Then firing and the reload button are enabled again.
    /// </summary>
    public void ReloadFinished()
    {
        if (precission)
        {
            if (numberOfBullets > 0)
            {
                if (numberOfBullets < staticClipSize)
                {
                    clipSize = numberOfBullets;
                }
                else
                {
                    clipSize = staticClipSize;
                }
            }

        }
        else
        {
            clipSize = staticClipSize;
        }


        canFire = true;
        reloading = false;
        if (gun != null)
        {
            gun.GetComponent<GunScript>().reloading = false;
        }
        UpdateBulletDisplay();

        reloadButton.interactable = true;


    }


    /// <summary>
    /// Shows clip over capacity, for example 3 / 5.
    /// </summary>
    public void UpdateBulletDisplay()
    {
        bulletDisplay.text = string.Empty + clipSize + " / " + staticClipSize;
    }

    /// <summary>
    /// Keeps the flash for one frame, gives it a random 0.4–0.55 scale for the next shot and hides
    /// it. Two frames later it restores the score color, so the green or red of a shot shows only
    /// briefly.
    /// </summary>
    IEnumerator DeactivateFlash()
    {
        yield return new WaitForEndOfFrame();
        float tmpscale = UnityEngine.Random.Range(0.4f, 0.55f);
        gunFlash.transform.localScale = new Vector2(tmpscale, tmpscale);
        gunFlash.SetActive(false);
        

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

		//RETURNS TO DEFAULT COLOR
        scoreDisplay.color = defaultScoreColor;
    }

    /// <summary>
    /// A zero cValue resets combo and adds nothing. Otherwise combo rises to at most 9 and the
    /// score gains combo × sValue, so combo 3 with sValue 10 becomes combo 4 and +40.
    /// </summary>
    public void ChangeComboAndScore(int cValue, int sValue)
    {
        if (cValue == 0)
        {
            combo = 0;
        }
        else
        {
            if (combo < 9)
            {
                combo++;
            }

        }

        score += combo * sValue;

        comboDisplay.text = combo.ToString();
        scoreDisplay.text = score.ToString();


    }


    

    /// <summary>
    /// Restarts the same level with the same weapon: clears round state, destroys the gun and calls
    /// SelectWeapon again, which spawns a new gun and rebuilds the round.
    /// </summary>
    public void Replay()
    {

        // Checking availability after the second fail in a row means hasRewardVideo is current
        // when the third fail is evaluated.
        if (numberOfFails == 2 && _pro == false)
        {
            
                hasRewardVideo = GameModeSelection.DaLiImaVideo();
            
        }

        watchedVideo = false;

        videoAdMenu.SetActive(false);
        afterRewardVideo.SetActive(false);

        //open Trublier
        GameModeSelection.trackButtonClicks++;

        //turn off star particles
        starParticles.SetActive(false);

        //turn off breath bar
        breathBar.SetActive(false);

        //destroy gun
        Destroy(gun);

        //clear target
        for (int i = 2; i < precisionTarget.transform.childCount; i++)
        {
            // Removes bullet marks but keeps the target's first two children.
            Destroy(precisionTarget.transform.GetChild(i).gameObject);
        }
        precisionTarget.transform.position = new Vector3(precisionTarget.transform.position.x, precisionTarget.transform.position.y, 1f);
        //clear score holder
        scoreHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(166.75f, -858f);
		roundOver.SetActive(false);
        System.Array.Clear(scores, 0, scores.Length);
        currentScore = 0f;
        scoreCtrl = 0;


		//load level
		SelectWeapon (selectedWeapon);

        updateTime = false;
        zeroTime = false;


        //play button sound
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();

        //ponovo enable rafal
        EnableRafal();
    }

    /// <summary>
    /// Clears the finished round's marks, scores, result rows and failure count. It does not change
    /// precisionLevelID, spawn a gun or start a round.
    /// </summary>
    public void PlayNextPrecisionLevel()
    {
        starParticles.SetActive(false);

        updateTime = false;
        zeroTime = false;

        // nulirani se failovite za vezbanje
        numberOfFails = 0;

        sceneImage.SetActive(false);

        //clear score holder
        scoreHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(166.75f, -858f);




        for (int i = 2; i < precisionTarget.transform.childCount; i++)
        {
            Destroy(precisionTarget.transform.GetChild(i).gameObject);
        }

        precisionTarget.transform.position = new Vector3(precisionTarget.transform.position.x, precisionTarget.transform.position.y, 1f);
        //remove scores
        System.Array.Clear(scores, 0, scores.Length);

        //clear current score
        currentScore = 0f;
        scoreCtrl = 0;
        //clear scoreHolder
        scoreHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(332f, 0f);
        for (int i = 0; i < levels[precisionLevelID].numberOfAmmo; i++)
        {
            scoreHolder.transform.GetChild(i).gameObject.SetActive(false);
        }

        


        //play button sound
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();

        //update trubliers
        GameModeSelection.trackButtonClicks++;

        // The click counter wraps back to 0 when it reaches 5.
        if (GameModeSelection.trackButtonClicks == 5)
        {
            GameModeSelection.trackButtonClicks = 0;
        }

    }

    /// <summary>
    /// Saves the slider value under "sensitivity" immediately.
    /// </summary>
    public void ChangeSensitivity()
    {
        PlayerPrefs.SetFloat("sensitivity", sensitivitySlider.value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Countdown for timed levels. It waits frame by frame for the gun's startReloadFinished, then
    /// decrements before each one-second wait, so a 30-second level shows 29 as soon as shooting
    /// can begin. At 0 it fires one forced shot that scores nothing and ends the round.
    /// </summary>
    IEnumerator TimeCoroutine()
    {
        // Clearing zeroTime here lets the reward shots score after a round that ran out of time.
        zeroTime = false;

        while (!gunScript.startReloadFinished)
        {
            yield return new WaitForEndOfFrame();
        }

        //start countdown
        updateTime = true;

        while (updateTime)
        {
            time--;
            timer.text = time.ToString();

            // From 5 down, each tick beeps and turns the timer red for two frames.
            if (time < 6)
            {
                timer.GetComponent<AudioSource>().Play();
                timer.color = Color.red;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                timer.color = defaultScoreColor;

                if (time == 0)
                {
                    // Forcing one bullet makes FireBullet treat this as the last shot and run the
                    // round-over evaluation.
                    numberOfBullets = 1;
                    zeroTime = true;
                    canFire = true;
                    FireBullet();

                }
            }



            yield return new WaitForSeconds(1f);
        }



    }
    /// <summary>
    /// Sums stored best scores across all weapons and levels, rounds to 2 decimals and reports
    /// hundredths. A total of 123.456 becomes 123.46 and then 12346. Unset keys read as 0. Skipped
    /// in the editor; the callback ignores the result.
    /// </summary>
    void ReporScoreToPlayServices()
    {
		if (Application.isEditor == false) {

        
            float allScores = 0;
            

            for (int i = 0; i < weapons.Length; i++)
            {
                // Every level of the largest class is summed, whichever class is loaded.
                for (int j = 0; j < Math.Max(GameModeSelection.pistolLevels.Length, Math.Max(GameModeSelection.rifleLevels.Length, GameModeSelection.sniperLevels.Length)); j++)
                {
                    allScores += PlayerPrefs.GetFloat("bestScoreGun" + i + "level" + j);
                }
            }

            //floating point to 2 decimals
            allScores = (float)Math.Round((decimal)allScores, 2);
            // Converting after rounding keeps the integer exact, because 123.46 × 100 lands on
            // 12346.
            int scoreToReport = (Convert.ToInt32(allScores * 100));


			
            Social.ReportScore(scoreToReport, leaderboardID, (bool success) => {
            });
        }

    }
    /// <summary>
    /// Plays the click and, outside the editor, opens the Google Play Games leaderboard for
    /// leaderboardID.
    /// </summary>
    public void LeaderBoardUI()
    {
		GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
		GetComponent<AudioSource>().Play ();
		if (Application.isEditor == false) {

            //show gp leaderboard
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
		Debug.Log ("gps_showLeaderboard");
	}
	}

    /// <summary>
    /// Calls ShowBanner on the current Android activity; it does nothing in the editor or the pro
    /// build. The using blocks release the Java references after the call.
    /// </summary>
    public void ShowBanner()
    {
        if (!Application.isEditor)
        {
            if (_pro == false)
            {
                using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("ShowBanner", "");
                    }
                }
            }

        }
    }


    /// <summary>
    /// Back-button handler with the same order as Escape in Update, plus a click sound, a banner
    /// when leaving the info screen and a music fade-in when leaving a round with music on.
    /// </summary>
    public void BackButton()
    {
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();



        if (freeOffersMenu.activeSelf)
        {
            //from ClaimFreebiesWindow to MainMenu
            freeOffersMenu.SetActive(false);

        }
        else if (exitMenu.activeSelf)
        {
            //off exit menu
            exitMenu.SetActive(false);
        }
        else if (settingsMenu.activeSelf)
        {
            //from settings menu to main menu
            settingsMenu.SetActive(false);
        }
        else if (infoMenu.activeSelf)
        {
            //from info menu to main
            infoMenu.SetActive(false);
           
            // Leaving the info screen shows the banner again.
            ShowBanner();
        }
        else if (mainMenu.activeSelf)
        {
            //from main menu open the exit menu
            exitMenu.SetActive(true);

        }
        else if (afterRewardVideo.activeSelf)
        {
            //from afterVideoAd Menu
            afterRewardVideo.SetActive(false);
            ClaimBonusAfterVideo();

        }
        else if (videoAdMenu.activeSelf)
        {
            //menu Video Ad
            SkipWatchingVideo();

        }
        else
        {

            //turn of star particles
            starParticles.SetActive(false);

            //turn of Image
            sceneImage.SetActive(false);


            if (roundOver.activeSelf)
            {


                //Hide Round Over
                roundOver.SetActive(false);

                //show precission levels
                selectPrecisionLevels.SetActive(true);

                //align clear timer
                updateTime = false;
                zeroTime = false;

                //align the round over score holder
                scoreHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(166.75f, -858f);


                //clear target
                for (int i = 2; i < precisionTarget.transform.childCount; i++)
                {

                    Destroy(precisionTarget.transform.GetChild(i).gameObject);
                }

                //RESET POZISHION OF THE TARGET
                precisionTarget.transform.position = new Vector3(precisionTarget.transform.position.x, precisionTarget.transform.position.y, 1f);

                //clear score holder array of marks
                System.Array.Clear(scores, 0, scores.Length);
                currentScore = 0f;
                scoreCtrl = 0;


                //turn of star particles
                starParticles.SetActive(false);
      


                //clear score holder
                scoreHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(332f, 0f);
                for (int i = 0; i < levels[precisionLevelID].numberOfAmmo; i++)
                {
                    scoreHolder.transform.GetChild(i).gameObject.SetActive(false);
                }


                passSelectWeapon = true;

                ShowBanner();

            }
            if (gameUI.activeSelf)
            {
                //===main game UI===
                //Hide gameUI
                gameUI.SetActive(false);
                StopAllCoroutines(); // the round's timer, burst and recoil stop when it is left

                // musicOn uses 0 for on, like the other settings keys.
                if (PlayerPrefs.GetInt("musicOn") == 0)
                {
                    uiScritp.MusicFadeIn();
                }

                //show select prec levels
                selectPrecisionLevels.SetActive(true);


                //===design UI===

                //hide weapons
                chooseWeaponMenu.SetActive(false);
                //off precision target
                precisionTarget.SetActive(false);

                //align strackture or precision game
                passSelectWeapon = false;

                //align precision target // RESET THE MARKS FROM THE SHOOTING
                System.Array.Clear(scores, 0, scores.Length);
                currentScore = 0;
                scoreCtrl = 0;
                for (int i = 2; i < precisionTarget.transform.childCount; i++)
                {
                    Destroy(precisionTarget.transform.GetChild(i).gameObject);
                }


                CheckPrecisionLevelsScore();

                ShowBanner();
            }
            else if (selectPrecisionLevels.activeSelf)
            {
                //hide select precission levels
                gameUI.SetActive(false);
                selectPrecisionLevels.SetActive(false);

                //show select weapon menu
                chooseWeaponMenu.SetActive(true);

                //off precision target
                precisionTarget.SetActive(false);

                //align strackture or precision game
                passSelectWeapon = false;

            }
            else if (chooseWeaponMenu.activeSelf)
            {
                Application.LoadLevel(0);
                if (!Application.isEditor)
                {
                    using (AndroidJavaClass obj_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject obj_Activity = obj_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            obj_Activity.Call("HideBanner", "");
                        }
                    }
                }
            }
            else if (notificationMenu.activeSelf)
            {
                notificationMenu.SetActive(false);
                selectPrecisionLevels.SetActive(true);
            }

            if (gun != null)
            {
                Destroy(gun);
            }
            SceneBG.SetActive(true);
            cloudManager.gameObject.GetComponent<CloudManagerScript>().ClearSkies();

        }

        

    }


    /// <summary>
    /// Reports the total score before loading scene 0.
    /// </summary>
    public void PrecisionHome()
    {

        GameModeSelection.trackButtonClicks++;

        ReporScoreToPlayServices();

        Application.LoadLevel(0);
    }

	/// <summary>
	/// Three frames, each lowering the gun by a third of the kick. The last also adds up to
	/// ±gunOffset on both axes, a tenth of the target's scale, so at target scale 0.5 the gun can
	/// end up to 0.05 from where it started.
	/// </summary>
	IEnumerator AfterRecoil(float yRecoilAmount)
	{
        float gunOffset = precisionTarget.transform.localScale.x / 10;

        yield return new WaitForEndOfFrame();
		gun.transform.position = new Vector2 (gun.transform.position.x, gun.transform.position.y - yRecoilAmount * recoil / 3f);

		yield return new WaitForEndOfFrame();

		gun.transform.position = new Vector2 (gun.transform.position.x, gun.transform.position.y - yRecoilAmount * recoil / 3f);

		yield return new WaitForEndOfFrame();

		gun.transform.position = new Vector2 (gun.transform.position.x + UnityEngine.Random.Range(-gunOffset, gunOffset), gun.transform.position.y - (yRecoilAmount * recoil / 3f) + UnityEngine.Random.Range(-gunOffset, gunOffset));
		
	}



    /// <summary>
    /// Round-over exit: plays the weapon sound and disables GunScript. It slides the gun toward y
    /// -50 at 10 units a second for one second (about 10 units), deactivates it, and half a second
    /// later centers the camera on the target's x and y.
    /// </summary>
    IEnumerator HideWeapon()
    {
        float timer = 1f;


		gunScript.WeaponUpSound ();
        gunScript.GetComponent<GunScript>().enabled = false;
        

        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            gun.transform.position = Vector2.MoveTowards(gun.transform.position, new Vector2(gun.transform.position.x, -50f), 10f * Time.deltaTime);
            yield return null;
        }

        gun.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        precisionCamera.transform.position = new Vector3(precisionTarget.transform.position.x, precisionTarget.transform.position.y, precisionCamera.transform.position.z);
    }

    /// <summary>
    /// Sends a failure event naming the class and the one-based level through the activity's
    /// callFlurry method; nothing is sent in the editor or for other levelScale values.
    /// </summary>
    void ReportLevelFailsToFlurry()
    {
        if (!UnityEngine.Application.isEditor)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    if (levelScale == 1)
                    {
                        obj_Activity.Call("callFlurry", "MG_Precision_PistolLevels***" + "Level_" + (precisionLevelID + 1) + "_FAILED");
                    }
                    else if (levelScale == 2)
                    {
                        obj_Activity.Call("callFlurry", "MG_Precision_RifleLevels***" + "Level_" + (precisionLevelID + 1) + "_FAILED");
                    }
                    else if (levelScale == 3)
                    {
                        obj_Activity.Call("callFlurry", "MG_Precision_SniperLevels***" + "Level_" + (precisionLevelID + 1) + "_FAILED");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses gun.name, so it must run after the gun is spawned.
    /// </summary>
    void ReportSelectedWeaponToFlurry()
    {
        if (!UnityEngine.Application.isEditor)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj_Activity.Call("callFlurry", "MG_Precision_WeaponSelected***" + gun.name + "_" + selectedWeapon);
                }
            }
        }
    }

    /// <summary>
    /// Counts finished rounds: counts 1–4 do nothing, and the fifth resets the counter to 0 and
    /// starts _ReklameSet1.
    /// </summary>
    void ReklameSet1()
    {
        GameModeSelection.trackLevelAttempts++;

        if (GameModeSelection.trackLevelAttempts == 5)
        {
            GameModeSelection.trackLevelAttempts = 0;
            StartCoroutine(_ReklameSet1());
        }
    }

    /// <summary>
    /// Waits a second, then calls reklama_Home only if at least 80 s of scene time have passed
    /// since the last one, the build is not pro and no reward shots are in play.
    /// </summary>
    IEnumerator _ReklameSet1()
    {
        yield return new WaitForSeconds(1f);

        //nulirajt go prosekot proveri ja razlikata od krajot i potoa setiranoto za lastTimeAd1WasUsed
        float tmpTimeDiference = Time.timeSinceLevelLoad - lastTimeAd1WasUsed;

        // The timestamp is updated even in the editor, where the call itself is skipped.
        if (tmpTimeDiference >= 80f && _pro == false && watchedVideo == false)
        {
            lastTimeAd1WasUsed = Time.timeSinceLevelLoad;

            if (!UnityEngine.Application.isEditor)
            {
                using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("reklama_Home", "");
                    }
                }
            }
        }

    }

    /// <summary>
    /// Invoked by name from FireBullet; PlayOneShot lets several drops overlap.
    /// </summary>
    public void PlayBulletFallingAudio()
    {
        bulletFallingSrc.PlayOneShot(shellDropSound);
    }

    /// <summary>
    /// Declines the offer and finishes the round as a normal round end does: restores the breath
    /// animation and fire button, plays the round-over animation, lowers the gun and counts the
    /// round for the interstitial.
    /// </summary>
    public void SkipWatchingVideo()
    {
        videoAdMenu.SetActive(false);
        afterRewardVideo.SetActive(false);


        //turn on breath bar animation fo the round over
        breathBar.transform.GetChild(0).GetComponent<Animator>().enabled = true;

        //turn ON fire button
        fireButton.interactable = true;

        //turn ON ANIMATOR
        gameUI.GetComponent<Animator>().enabled = true;

        //round over animation
        if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.35f)//iPAd 4/3
        {
            gameUI.GetComponent<Animator>().Play("EndRound43", 0, 0f);
        }
        else if (Camera.main.aspect > 1.76f && Camera.main.aspect < 1.78f)//HTC ONE Titanium 16/9
        {
            gameUI.GetComponent<Animator>().Play("End_Round_16_9", 0, 0f);
        }
        else
        {
            gameUI.GetComponent<Animator>().Play("RoundOver", 0, 0f);
        }

        shouldReload = false;
        watchedVideo = false;

        StartCoroutine(HideWeapon());

        ReklameSet1();
    }

    /// <summary>
    /// Clears hasRewardVideo, so the offer cannot open again until Replay checks again. It starts a
    /// one-second timer for the after-video screen, then asks GameModeSelection.PrikaziRewardVideo
    /// to play. Leaving that screen with Back or Escape claims the bonus.
    /// </summary>
    public void ShowVideoAd()
    {
        afterRewardVideo.SetActive(false);
        hasRewardVideo = false;
        //TO ADD TEXT TO TOGGLE BUTTO
        if (levels[precisionLevelID].useTimer)
        {
            bonusTimeText.SetActive(true);
        }
        else
        {
            bonusTimeText.SetActive(false);
        }


       

            StartCoroutine(AfterRewardVideo());

        GameModeSelection.PrikaziRewardVideo();
    }

    /// <summary>
    /// Shows the after-video screen one second after ShowVideoAd.
    /// </summary>
    IEnumerator AfterRewardVideo()
    {
        yield return new WaitForSeconds(1f);
        afterRewardVideo.SetActive(true);

    }

    /// <summary>
    /// The reward adds two shots to a finished round. The score arrays grow by 2 and scoreCtrl
    /// points at the first new row, also when the timer ended the round before the last shot, so
    /// the bonus shots fill the last two rows.
    /// </summary>
    public void ClaimBonusAfterVideo()
    {
        //restart the number of fails because is a good practice
        numberOfFails = 0;

        //to add 2 bullets
        Array.Resize(ref scores, scores.Length + 2);
        Array.Resize(ref hitOrMiss, hitOrMiss.Length + 2);
        // For example, 10 rows become 12 and scoreCtrl becomes 10, so the bonus shots fill rows 11
        // and 12.
        scoreCtrl = scores.Length - 2;

        // Two round bullets; FireBullet's last-bullet logic closes the round again after them.
        numberOfBullets = 2;

        bulletsLeft.text = "2";
        UpdateBulletDisplay();

        //turn on breath bar animation fo the round over
        breathBar.transform.GetChild(0).GetComponent<Animator>().enabled = true;

        //turn ON fire button
        fireButton.interactable = true;

        //off afterRewardvideo menu
        afterRewardVideo.SetActive(false);

        //SHOULD RELOAD IS NEEDED TO PULL THE TARGET TOWARDS THE GUN
        shouldReload = true;
        // watchedVideo colors the bonus rows red and holds back the interstitial.
        watchedVideo = true;

        // ReloadFinished will cap the clip at these 2 bullets.
        ReloadWeapon();

        //add timer for the watched video             
        if (levels[precisionLevelID].useTimer)
        {
            timerHolder.SetActive(true);

            //add the bonus time
            time = time + 5;

            // A round ended by the timer has time 0, so the bonus gives 5 and the first tick after
            // the reload shows 4.
            timer.text = time.ToString();
            updateTime = false;
            // Clearing startReloadFinished makes the new countdown wait for this reload instead of
            // the first one.
            gunScript.startReloadFinished = false;
            StartCoroutine(TimeCoroutine());
        }


        //Recalculate the border to the camera view for moving target
        if (levelScale == 3)
        {
            //BOUNDS FOR SNIPER
            if (precisionLevelID > 19)
            {
                precisionTarget.GetComponent<PrecisionTargetScript>().CalculateBounds();

            }
        }
        else if (levelScale == 1)
        {
            //PISTOL
            if (precisionLevelID > 29)
            {
                precisionTarget.GetComponent<PrecisionTargetScript>().CalculateBounds();
            }
        }
        else if (levelScale == 2)
        {
            //RIFLE
            if (precisionLevelID > 29)
            {
                precisionTarget.GetComponent<PrecisionTargetScript>().CalculateBounds();
            }
        }
    }

    /// <summary>
    /// Plays the click before opening the given URL.
    /// </summary>
    public void OpenURL(string _url)
    {
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();

        Application.OpenURL(_url);
    }

    /// <summary>
    /// Plays the shared click sound.
    /// </summary>
    public void ClickAuido()
    {
        GetComponent<AudioSource>().clip = nextButtonAudio;//refresh sound
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Writes 0 for on and 1 for off, the values Awake reads, and mutes the same sources; the
    /// current gun's source only takes the setting when a gun is spawned.
    /// </summary>
    public void ChangeEffectStatus()
    {
        if (effectsToggle.isOn == true)
        {
            //unmute
            PlayerPrefs.SetInt("effects", 0);
            bulletFallingSrc.GetComponent<AudioSource>().mute = false;
            GetComponent<AudioSource>().mute = false;
            roundOverSrc.mute = false;
            revardVideoSrc.mute = false;
            gunReloadSrc.mute = false;
            outdoorSrc.mute = false;

            timer.gameObject.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            //mute
            PlayerPrefs.SetInt("effects", 1);
            bulletFallingSrc.GetComponent<AudioSource>().mute = true;
            GetComponent<AudioSource>().mute = true;
            roundOverSrc.mute = true;
            revardVideoSrc.mute = true;
            gunReloadSrc.mute = true;
            outdoorSrc.mute = true;

            timer.gameObject.GetComponent<AudioSource>().mute = true;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Saves 0 for on and 1 for off, matching how SelectPrecisionLevel reads it.
    /// </summary>
    public void ChangeVibrationStatus()
    {
        if (vibrationToggle.isOn == true)
        {
            //vibrate
            vibrationOn = 0;
        }
        else
        {
            //no vibration
            vibrationOn = 1;
        }
        // Saved at once, so SelectPrecisionLevel and FireBullet see the new value.
        PlayerPrefs.SetInt("vibrationOn", vibrationOn);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Opens the privacy page matching the build, chosen by _pro.
    /// </summary>
    public void OpenPrivaciPolicy()
    {
        if (_pro == false)
        {
            Application.OpenURL("https://privacy.example/privacy-policy/");
        }
        else
        {

            Application.OpenURL("https://privacy.example/privacy-policy-pro-versions/");
        }
    }
}
