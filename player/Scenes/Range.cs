/*
 * Builds the range scene around one LevelManager object whose LevelManagerScript receives nearly
 * every other object as a field. These include a precision target; prefabs for bullet marks,
 * particles, shells and three weapons; clouds and sound sources; the menus under Canvas; and the
 * target modes. Most menus, panels and effects start inactive. The UI's toggles, slider and
 * round-over animation are wired by delegates straight to LevelManager methods or fields, and the
 * rotating and linear targets get their own managers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Scene 1, the range: LevelManagerScript on LevelManager, each object it holds named after its
    /// field, the three weapon prefabs, the precision target, clouds, sign-in and the target modes.
    /// </summary>
    static void Range()
    {
        // The AudioSource, LevelManagerScript and RotatingTargetManager share this one object, so
        // a lookup of LevelManager finds all three.
        var lmGo = Obj("LevelManager");
        lmGo.AddComponent<AudioSource>();
        var lm = lmGo.AddComponent<LevelManagerScript>();
        var rotating = lmGo.AddComponent<RotatingTargetManager>();

        var cam = MainCamera(5f);
        // MainCamera places the camera at z = -10; this moves it to z = -6 afterwards, keeping
        // size 5.
        cam.transform.position = new Vector3(0, 0, -6);
        lm.precisionCamera = cam;

        // The target: a collider, its own two children, then the bullet marks.
        var target = Touch(Obj("PrecisionTarget", null, 0, 0, false), 2f, 2f);
        // The target starts inactive with a 2 by 2 collider; this puts it at z = 1, seven units in
        // front of the camera at z = -6.
        target.transform.localPosition = new Vector3(0, 0, 1);
        target.AddComponent<SpriteRenderer>();
        target.AddComponent<PrecisionTargetScript>();
        Obj("TargetRings", target.transform);
        Obj("TargetCenter", target.transform);
        lm.precisionTarget = target;
        lm.targetGraphics = new[] { new Sprite("Target1"), new Sprite("Target2") };
        lm.bulletMark = Engine.Prefab(Obj("BulletMark"));
        lm.bulletMark.AddComponent<SpriteRenderer>();
        lm.bulletMarkGraphics = new[] { new Sprite("BulletMark1"), new Sprite("BulletMark2") };
        lm.particles = Engine.Prefab(Obj("Particles"));
        lm.particles.AddComponent<ParticleSystem>();
        lm.bulletShells = new[] { Shell("PistolShell"), Shell("RifleShell") };
        // The shell-drop sounds, the backgrounds and the cloud manager's colors all list the
        // Bridge, Road and Desert settings in that order.
        lm.shellDropSounds = new[] { Sound("ShellDropBridge"), Sound("ShellDropRoad"), Sound("ShellDropDesert") };
        lm.backgrounds = new[] { new Sprite("Bridge"), new Sprite("Road"), new Sprite("Desert") };
        lm.gunUp = Sound("GunUp");
        lm.rifleUp = Sound("RifleUp");
        lm.nextButtonAudio = Sound("NextButton");
        lm.defaultScoreColor = Color.white;
        lm.defaultTextColor = Color.white;

        // Each Weapon call sets the shared defaults first and runs its lambda last, so the
        // lambda's values win: the sniper's two 0.4 s bolt clips replace the empty reloadSounds.
        // The same three names appear in this order in uiScript.tmpName.
        lm.weapons = new[]
        {
            Weapon("Pistol", "PrecisionGun", 7, 0.63f, g => { g.fireRate = 0.3f; g.recoilMultiplier = 0.3f; }),
            Weapon("Rifle", "Untagged", 30, 0.2f, g => { g.rafal = true; g.fireRate = 0.1f; g.recoilMultiplier = 0.1f; }),
            Weapon("Sniper", "Sniper", 5, 0f, g => { g.useAim = true; g.fireRate = 1f; g.recoilMultiplier = 0.2f; g.reloadSounds = new[] { Sound("BoltBack", 0.4f), Sound("BoltForward", 0.4f) }; }),
        };

        var smoke = Obj("smokeParticles");
        lm.smokeParticles = smoke.AddComponent<ParticleSystem>();
        // starParticles, tumbleWeed, targetPreview, aim and breathBar start inactive; the other
        // effect objects start active.
        lm.starParticles = Obj("starParticles", null, 0, 0, false);
        lm.SceneBG = Obj("SceneBG");
        lm.tumbleWeed = Obj("tumbleWeed", null, 0, 0, false);
        lm.targetPreview = Obj("targetPreview", null, 0, 0, false);
        lm.aim = Obj("aim", null, 0, 0, false);
        lm.aimPos = Obj("aimPos").transform;
        lm.breathBar = Obj("breathBar", null, 0, 0, false);
        Obj("breathBarFill", lm.breathBar.transform).AddComponent<Animator>();
        lm.bulletFallingSrc = Obj("bulletFallingSrc").AddComponent<AudioSource>();
        lm.roundOverSrc = Obj("roundOverSrc").AddComponent<AudioSource>();
        lm.revardVideoSrc = Obj("revardVideoSrc").AddComponent<AudioSource>();
        lm.outdoorSrc = Obj("outdoorSrc").AddComponent<AudioSource>();

        // Clouds between two marks outside the view.
        var clouds = Obj("cloudManager");
        var cm = clouds.AddComponent<CloudManagerScript>();
        cm.bridgeColor = Color.white;
        cm.roadColor = new Color(0.9f, 0.9f, 0.8f);
        cm.desertColor = new Color(1f, 0.9f, 0.7f);
        cm.cloudSprites = new[] { new Sprite("Cloud1"), new Sprite("Cloud2"), new Sprite("Cloud3") };
        // The two marks sit 24 units apart, at x = -12 and x = 12, both at y = 3.
        cm.leftPosition = Obj("cloudLeft", null, -12, 3).transform;
        cm.rightPosition = Obj("cloudRight", null, 12, 3).transform;
        // Six inactive clouds, Cloud1 to Cloud6, each get a SpriteRenderer and a CloudsScript;
        // .gameObject leads back from the renderer to the same object.
        for (int i = 1; i <= 6; i++) Obj("Cloud" + i, clouds.transform, 0, 0, false).AddComponent<SpriteRenderer>().gameObject.AddComponent<CloudsScript>();
        lm.cloudManager = clouds;

        // Menus.
        var canvas = UI("Canvas");
        var ui = UI("UIScript", canvas.transform);
        var uiScript = ui.AddComponent<UIScript>();
        uiScript.tmpName = new[] { "Pistol", "Rifle", "Sniper" };
        uiScript.music = Obj("Music").AddComponent<AudioSource>();
        lm.uiScritp = uiScript;
        // The notification menu starts inactive under UIScript's object, and its six labels start
        // empty.
        var note = UI("notificationMenu", ui.transform, false);
        var nm = note.AddComponent<NotificationMenuScript>();
        nm.levelID = Label("levelID", note.transform);
        nm.weaponName = Label("weaponName", note.transform);
        nm.ammoDisplay = Label("ammoDisplay", note.transform);
        nm.distanceDisplay = Label("distanceDisplay", note.transform);
        nm.reqScoreDisplay = Label("reqScoreDisplay", note.transform);
        nm.timeDisplay = Label("timeDisplay", note.transform);
        nm.defaultColor = Color.white;
        lm.notificationMenu = note;

        lm.mainMenu = UI("mainMenu", canvas.transform, false);
        lm.settingsMenu = UI("settingsMenu", canvas.transform, false);
        lm.infoMenu = UI("infoMenu", canvas.transform, false);
        lm.exitMenu = UI("exitMenu", canvas.transform, false);
        lm.freeOffersMenu = UI("freeOffersMenu", canvas.transform, false);
        // The two toggles are active themselves but sit under the inactive settings menu, so
        // activeInHierarchy is false until that menu is shown.
        lm.effectsToggle = UI("effectsToggle", lm.settingsMenu.transform).AddComponent<Toggle>();
        // The delegates drop the new value and just call the LevelManager method, so set
        // effectsToggle off calls ChangeEffectStatus just as on does.
        lm.effectsToggle.onValueChanged = on => lm.ChangeEffectStatus();
        lm.vibrationToggle = UI("vibrationToggle", lm.settingsMenu.transform).AddComponent<Toggle>();
        lm.vibrationToggle.onValueChanged = on => lm.ChangeVibrationStatus();
        // The sensitivity slider hangs from Canvas directly, not from the settings menu, and is
        // inactive itself.
        lm.sensitivitySlider = UI("sensitivitySlider", canvas.transform, false).AddComponent<Slider>();
        lm.sensitivitySlider.onValueChanged = v => lm.ChangeSensitivity();
        lm.chooseWeaponMenu = UI("chooseWeaponMenu", canvas.transform, false);
        lm.sceneImage = UI("sceneImage", canvas.transform, false);
        lm.sceneImage.AddComponent<Image>();

        // The level list: 50 buttons, each holding its distance, best score, number and lock.
        lm.selectPrecisionLevels = UI("selectPrecisionLevels", canvas.transform, false);
        lm.selectPrecisionScroll = UI("selectPrecisionScroll", lm.selectPrecisionLevels.transform);
        var grid = UI("levelGrid", lm.selectPrecisionScroll.transform);
        // Buttons are Level1 to Level50, so index i in distanceDisplays and bestScoreDisplay
        // belongs to level i + 1.
        var buttons = Many(50, i => UI("Level" + (i + 1), grid.transform));
        foreach (var b in buttons) b.AddComponent<Button>();
        lm.distanceDisplays = buttons.Select(b => Label(b.name + "Distance", b.transform)).ToArray();
        lm.bestScoreDisplay = buttons.Select(b => Label(b.name + "BestScore", b.transform)).ToArray();
        // Substring(5) cuts the five letters of "Level", so Level12's number label reads 12.
        foreach (var b in buttons) { Label(b.name + "Number", b.transform, b.name.Substring(5)); UI(b.name + "Lock", b.transform, b != buttons[0]).AddComponent<Image>(); }   // level 1 is always open

        // The round's UI.
        var game = lm.gameUI = UI("gameUI", canvas.transform, false);
        game.AddComponent<AudioSource>();
        // The round-over clips show the round-over panel.
        game.AddComponent<Animator>().played = clip => { if (new[] { "RoundOver", "End_Round_16_9", "EndRound43" }.Contains(clip)) lm.roundOver.SetActive(true); };
        // The touch pad starts inactive while the reload and fire buttons are active, all under
        // gameUI, which itself starts inactive.
        lm.touchPad = UI("touchPad", game.transform, false);
        lm.reloadButton = UI("reloadButton", game.transform).AddComponent<Button>();
        lm.fireButton = UI("fireButton", game.transform).AddComponent<Button>();
        lm.rafalFireToggle = UI("rafalFireToggle", game.transform, false).AddComponent<Toggle>();
        lm.rafalFireToggle.onValueChanged = on => lm.EnableRafal();
        lm.bulletDisplay = Label("bulletDisplay", game.transform);
        lm.bulletsLeft = Label("bulletsLeft", game.transform);
        lm.scoreDisplay = Label("scoreDisplay", game.transform);
        // comboDisplay is a label inside a comboLabel label, so hiding comboLabel hides both.
        lm.comboDisplay = Label("comboDisplay", Label("comboLabel", game.transform).transform);
        lm.levelNameDisplay = Label("levelNameDisplay", game.transform);
        lm.timerHolder = UI("timerHolder", game.transform, false);
        lm.timer = Label("timer", lm.timerHolder.transform);
        lm.timer.gameObject.AddComponent<AudioSource>().clip = Sound("TimerTick");

        // Round over, reward video.
        lm.roundOver = UI("roundOver", canvas.transform, false);
        lm.roundOverLevelName = Label("roundOverLevelName", lm.roundOver.transform);
        lm.roundOverCurrentScoreDisplay = Label("roundOverCurrentScoreDisplay", lm.roundOver.transform);
        lm.roundOverReqScoreDisplay = Label("roundOverReqScoreDisplay", lm.roundOver.transform);
        lm.levelStatusDisplay = Label("levelStatusDisplay", lm.roundOver.transform);
        lm.nextButton = UI("nextButton", lm.roundOver.transform);
        lm.nextButton.AddComponent<Button>();
        lm.scoreHolder = UI("scoreHolder", lm.roundOver.transform);
        // Shot1 to Shot32 are made and then deactivated; Many returns Text components, so
        // t.gameObject is needed to switch them off.
        Many(32, i => Label("Shot" + (i + 1), lm.scoreHolder.transform)).ToList().ForEach(t => t.gameObject.SetActive(false));
        lm.videoAdMenu = UI("videoAdMenu", canvas.transform, false);
        lm.bonusTimeText1 = UI("bonusTimeText1", lm.videoAdMenu.transform, false);
        lm.afterRewardVideo = UI("afterRewardVideo", canvas.transform, false);
        lm.bonusTimeText = UI("bonusTimeText", lm.afterRewardVideo.transform, false);

        // Sign-in.
        var ps = Obj("Playservices").AddComponent<PlayservicesScript>();
        // Sign-in starts logged out: the log-in button shows, the log-out button is inactive and
        // UserName reads "Log In".
        ps.LogInButton = UI("LogInButton", canvas.transform);
        ps.LogOutButton = UI("LogOutButton", canvas.transform, false);
        ps.UserImg = UI("UserImg", canvas.transform);
        ps.UserImg.AddComponent<RawImage>();
        ps.UserName = Label("UserName", canvas.transform, "Log In");
        ps.defaultUserIcon = new Texture("DefaultUserIcon");
        ps.settingsIcon = UI("settingsIcon", lm.settingsMenu.transform).AddComponent<RawImage>();

        // The target modes: rotating targets raised by LevelManager's RotatingTargetManager, and a
        // row of linear targets sent from the spawner to its end mark.
        rotating.maxTargets = 3;
        // Four holders are built though maxTargets is 3, at x = -6, -2, 2 and 6 (from -6 + 4i),
        // all at y = -2.
        rotating.targets = Many(4, i =>
        {
            var holder = Obj("RotatingTarget" + (i + 1), null, -6 + 4 * i, -2, false);
            holder.AddComponent<Animator>();
            // Each holder's child is named Target, so Named("Target") returns the last active one,
            // or the last one if none are active.
            var t = Touch(Obj("Target", holder.transform));
            t.AddComponent<SpriteRenderer>();
            t.AddComponent<RotatingTargetScript>();
            return holder;
        });
        var linear = Obj("LinearTargetControl", null, -8, 2);
        // LinearEnd is a child 16 units right of the spawner at x = -8, so it sits at x = 8 in the
        // world.
        Obj("LinearEnd", linear.transform, 16, 0);
        var ltc = linear.AddComponent<LinearTargetControl>();
        ltc.targets = Many(3, i =>
        {
            // The three linear targets are root objects, not children of the spawner, created
            // inactive at its position (-8, 2).
            var t = Touch(Obj("LinearTarget" + (i + 1), null, -8, 2, false));
            t.AddComponent<SpriteRenderer>();
            t.AddComponent<LinearTarget>();
            return t;
        });
    }

    static GameObject Shell(string name)
    {
        var shell = Engine.Prefab(Obj(name));
        shell.AddComponent<Rigidbody2D>();
        return shell;
    }

    /// <summary>A weapon prefab: GunScript, its AudioSource, and the barrel (barrelY above the grip), shell port and flash.</summary>
    static GameObject Weapon(string name, string tag, int clipSize, float barrelY, System.Action<GunScript> set)
    {
        var go = Engine.Prefab(Obj(name));
        go.tag = tag;
        go.AddComponent<AudioSource>();
        var g = go.AddComponent<GunScript>();
        g.clipSize = clipSize;
        g.gunBarrel = Obj("gunBarrel", go.transform, 0, barrelY);
        // The shell port sits 0.3 to the right of the barrel and 0.3 below it: for the pistol
        // (barrelY 0.63) it is at (0.3, 0.33).
        g.shellEjectPos = Obj("shellEjectPos", go.transform, 0.3f, barrelY - 0.3f).transform;
        g.gunFlash = Obj("gunFlash", go.transform, 0, barrelY);
        g.reloadSounds = new AudioClip[0];
        // Clip names come from the weapon name, such as PistolShot and PistolReload, and the
        // reload clip lasts 0.6 s.
        g.gunShot = Sound(name + "Shot");
        g.gunReload = Sound(name + "Reload", 0.6f);
        g.noAmmo = Sound("NoAmmo");
        g.yHidePos = -6f;
        g.hideSpeed = 2f;
        g.reloadTime = 1f;
        g.numberOfProjectiles = 1;
        set(g);
        return go;
    }
}
