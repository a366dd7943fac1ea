/*
 * Plays the range as a user would, through Game.Play and Game.Then scripts, and checks menus, the
 * round flow and the scoring rules. The evidence comes from logged lines, stored prefs and live
 * objects reached through LevelManagerScript.Instance. The string helpers compose the button calls
 * for mode, weapon and level. Shoot reads the live gun and target positions to work out how long
 * to hold each joystick axis so the barrel lands at a chosen offset, then fires. Tests that shoot
 * start a round with Game.Play and continue in the same session with Game.Then, because Shoot
 * reads the current scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The range: choosing a weapon and a level, the precision round and its end, timed
/// levels and the menus, played through the player as a user would; then the rules they rest on.
/// </summary>
public class RangeTests
{
    /// <summary>A weapon button of the weapon menu: its class (1 pistol, 2 rifle, 3 sniper), then the weapon.</summary>
    static string Weapon(int id) => $"call LevelManager GetGunLevelScale {id + 1}\ncall LevelManager SelectWeapon {id}\n";
    const string Modes = "call LevelManager SelectGameMode 0\n";
    /// <summary>
    /// Each weapon string selects mode 0 first and then presses that weapon's button.
    /// </summary>
    static readonly string Pistol = Modes + Weapon(0), Rifle = Modes + Weapon(1), Sniper = Modes + Weapon(2);
    /// <summary>A level button: it opens the level's notification and hides the level list.</summary>
    static string Level(int id) => $"call LevelManager SelectPrecisionLevel {id}\ncall selectPrecisionLevels SetActive false\n";
    /// <summary>A level button, then the notification's button, then the time the gun takes to rise.</summary>
    static string Start(int id) => Level(id) + "call LevelManager PassLevelNotification\nwait 3\n";
    /// <summary>Ten shots on pistol level 1: a magazine of seven, the reload, three more.</summary>
    const string TenShots = "key Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space\nkey Space\nwait 3\nkey Space\nkey Space\nkey Space\nwait 2\n";

    static LevelManagerScript Range => LevelManagerScript.Instance;

    /// <summary>
    /// A [player] line also fails the test, since the player logs one when it cannot carry out a
    /// command, such as showing a missing object.
    /// </summary>
    static void NoErrors(IEnumerable<string> output) => Assert.DoesNotContain(output, l => l.StartsWith("[error]") || l.StartsWith("[player]"));

    /// <summary>
    /// As a user aiming at the screen: once the gun is up, tilts the joystick until the barrel is
    /// (fx, fy) target half-widths off its centre (the gun moves 1/240 unit a frame per unit of
    /// tilt), fires once and lets the recoil settle.
    /// </summary>
    static string[] Shoot(float fx, float fy = 0)
    {
        var lines = new List<string>();
        // Waits in 0.1 s steps, for at most 5 s, while the gun is reloading, so the shot is not
        // lost to a reload.
        for (int i = 0; i < 50 && Range.gunScript.reloading; i++) lines.AddRange(Game.Then("wait 0.1\n"));
        lines.AddRange(Game.Then("wait 0.1\n"));   // the risen gun is brought within its bounds
        // Positions are read after the wait, once the gun has risen and been clamped.
        Vector3 barrel = Range.gunScript.gunBarrel.transform.position, target = Range.precisionTarget.transform.position;
        // This is the target's half-width, so fx = 1 puts the barrel on its edge.
        float e = Range.precisionTarget.GetComponent<BoxCollider2D>().bounds.extents.x;
        // Both distances are measured from the starting position. The horizontal hold is issued
        // before the vertical one, so each axis moves only its own coordinate.
        lines.AddRange(Game.Then(Stick("Horizontal", target.x + fx * e - barrel.x) + Stick("Vertical", target.y + fy * e - barrel.y) + "key Space\nwait 0.3\n"));
        return lines.ToArray();
    }

    static string Stick(string axis, float distance)
    {
        // At 1/240 unit a frame, a distance of 0.51 needs 122.4 frames. That makes whole 122: full
        // tilt while waiting 121/60 s, then a tilt of 0.4 before the axis goes back to 0.
        float frames = Math.Abs(distance) * 240f;
        int whole = (int)frames, sign = Math.Sign(distance);
        // Invariant formatting keeps a decimal point in the wait and tilt values on any machine
        // culture.
        string held = whole > 0 ? FormattableString.Invariant($"axis {axis} {sign}\nwait {(whole - 1) / 60f}\n") : "";
        return held + FormattableString.Invariant($"axis {axis} {sign * (frames - whole)}\naxis {axis} 0\n");
    }

    /// <summary>
    /// Ten aimed shots, then 2 s for the round-over screen.
    /// </summary>
    static string[] ShootTen(float fx, float fy = 0) => Enumerable.Range(0, 10).SelectMany(_ => Shoot(fx, fy)).ToArray().Concat(Game.Then("wait 2\n")).ToArray();

    // ---- the jobs ----

    [Fact]
    public void Choose_TheWeaponMenu_TheLevelList_TheNotification_ThenTheRoundStarts()
    {
        // The script picks the rifle with three stored bests and only level 2's key, starts level
        // 2, escapes out twice, and then looks at the sniper's level list.
        var o = Game.Play(Modes + "show chooseWeaponMenu\n" + Weapon(1) + "show chooseWeaponMenu\nshow Level1Lock\nshow Level2\nshow Level2Lock\nshow Level3\nshow Level3Lock\n" + Start(1)
            + "key Escape\nkey Escape\n" + Weapon(2) + "show Level30\nshow Level31\n",
            "int gun1level1 1", "float bestScoreGun1level0 70.25", "float bestScoreGun1level1 81.5", "float bestScoreGun1level2 90");
        NoErrors(o);
        // Splitting on '=' and ' ' makes the third token the active flag.
        Assert.Equal(new[] { "True", "False" }, o.Lines("chooseWeaponMenu:").Select(l => l.Split('=', ' ')[2]));
        Assert.Contains("[text] Level1Distance: 50m", o);
        Assert.Contains("[text] Level2Distance: 100m", o);
        // Level 1 is always open, level 2 by its key; the stored best of locked level 3 is not shown.
        Assert.Equal(new[] { "[text] Level1BestScore: 70.25", "[text] Level2BestScore: 81.50" }, o.TakeWhile(l => !l.StartsWith("[text] levelID")).Where(l => l.Contains("BestScore:")));
        Assert.Contains(o, l => l.StartsWith("Level1Lock: active=False"));
        Assert.Contains(o, l => l.StartsWith("Level2: active=True interactable=True"));
        Assert.Contains(o, l => l.StartsWith("Level2Lock: active=False"));
        Assert.Contains(o, l => l.StartsWith("Level3: active=True interactable=False"));
        Assert.Contains(o, l => l.StartsWith("Level3Lock: active=True"));

        // The six lines after levelID describe rifle level 2 on its notification.
        Assert.Equal(new[] { "[text] levelID: Level 2", "[text] weaponName: Rifle", "[text] ammoDisplay: 10", "[text] distanceDisplay: 100M", "[text] reqScoreDisplay: 75 pts", "[text] timeDisplay: 8" },
            o.SkipWhile(l => !l.StartsWith("[text] levelID")).Take(6));
        // The time display is rotated 90 degrees on Z, checked to three decimals.
        Assert.Equal(90f, Range.notificationMenu.GetComponent<NotificationMenuScript>().timeDisplay.rectTransform.eulerAngles.z, 3);
        Assert.Contains("[anim] gameUI: Start_Round_16_9", o);
        Assert.Contains("[text] bulletDisplay: 10 / 30", o);

        // The sniper has 30 levels.
        Assert.Contains(o, l => l.StartsWith("Level30: active=True"));
        Assert.Contains(o, l => l.StartsWith("Level31: active=False"));
    }

    [Fact]
    public void Round_TheGunRises_TheJoystickMovesItWithinBounds_AShotScoresMarksAndCounts_RReloads()
    {
        // Fire pressed before the gun is up and loaded does not shoot.
        var o = Game.Play(Pistol + Level(0) + "call LevelManager PassLevelNotification\nkey Space\nshow Pistol(Clone)\nwait 3\nshow Pistol(Clone)\n"
            + "axis Horizontal 1\naxis Vertical -1\nwait 25\nshow Pistol(Clone)\naxis Horizontal -1\naxis Vertical 1\nwait 25\nshow Pistol(Clone)\naxis Horizontal 0\naxis Vertical 0\n"
            + "key Space\nwait 0.5\nkey R\nwait 3\n");
        NoErrors(o);
        // From its hidden start it rises to rest at the top of its bounds, then goes to their corners.
        var at = o.Lines("Pistol(Clone): active=True").Select(l => l.Substring(l.IndexOf("=(") + 1)).ToArray();
        // Only y and z of the risen position are compared; its x is cut off. From (0, -6) the gun
        // rises to y -1.48, and is then driven to (2.49, -3.37) and (-2.49, -1.48).
        Assert.Equal(new[] { "(0.00, -6.00, 0.00)", "-1.48, 0.00)", "(2.49, -3.37, 0.00)", "(-2.49, -1.48, 0.00)" }, at.Select((p, i) => i == 1 ? p.Substring(p.IndexOf(' ') + 1) : p));
        Assert.Contains("[audio] Pistol(Clone): GunUp", o);
        // Substring(22) skips the "[text] bulletDisplay: " label. The values are empty before the
        // rise, 7 loaded, 6 after the missed shot, and 7 after R.
        Assert.Equal(new[] { "0 / 7", "7 / 7", "6 / 7", "7 / 7" }, o.Lines("[text] bulletDisplay").Select(l => l.Substring(22)));
        // Fire pressed before the gun was up used nothing: the one shot from the corner takes 10
        // to 9.
        Assert.Contains("[text] bulletsLeft: 9", o);
        Assert.Contains("[text] scoreDisplay: MISS", o);
        Assert.Contains("[audio] gameUI: PistolReload", o);

        // Half an extent right of the centre scores 5.00.
        var shot = Shoot(0.5f);
        NoErrors(shot);
        Assert.Contains("[text] scoreDisplay: 5.00", shot);
        Assert.Contains("[text] bulletsLeft: 8", shot);
        // The target's first two children are its own, so the mark is child 2.
        Assert.Equal("BulletMark(Clone)", Range.precisionTarget.transform.GetChild(2).name);
        Assert.Equal(3, Range.precisionTarget.transform.childCount);
    }

    [Fact]
    public void Round_TheSniperRecocks_TheRifleBursts_TheTargetMovesOnFarLevels()
    {
        // Space is pressed during the bolt cycle, which gives NoAmmo; the third press fires again
        // after BoltBack and BoltForward.
        var sniper = Game.Play(Sniper + Start(0) + "key Space\nwait 0.2\nkey Space\nwait 1.5\nkey Space\nwait 0.5\n");
        NoErrors(sniper);
        string[] sounds = { "[audio] LevelManager: SniperShot", "[audio] Sniper(Clone): NoAmmo", "[audio] gameUI: BoltBack", "[audio] gameUI: BoltForward" };
        // The first five of the tracked sounds must be shot, NoAmmo, bolt back, bolt forward,
        // shot.
        Assert.Equal(sounds.Append(sounds[0]), sniper.Where(sounds.Contains).Take(5));

        // A burst is started and stopped after 0.35 s. Then, with the toggle off, StartRafal is
        // called once more.
        var rifle = Game.Play(Rifle + Start(0) + "set rafalFireToggle on\ncall LevelManager StartRafal\nwait 0.35\ncall LevelManager StopRafal\nwait 1\n"
            + "set rafalFireToggle off\ncall LevelManager StartRafal\nwait 0.5\n");
        NoErrors(rifle);
        Assert.Equal(4, rifle.Count(l => l == "[audio] LevelManager: RifleShot"));
        // Four shots in all leave 6 in the magazine.
        Assert.Equal("[text] bulletDisplay: 6 / 30", rifle.Lines("[text] bulletDisplay").Last());

        // The target must sit at x 0 on pistol levels 30 and 20 (indices 29 and 19) and move away
        // from it on indices 30 and 20, for the pistol and the sniper respectively.
        var moving = Game.Play(Pistol + Start(29) + "show PrecisionTarget\nkey Escape\n" + Start(30) + "show PrecisionTarget\nkey Escape\nkey Escape\n"
            + Weapon(2) + Start(19) + "show PrecisionTarget\nkey Escape\n" + Start(20) + "show PrecisionTarget\n");
        NoErrors(moving);
        Assert.Equal(new[] { true, false, true, false }, moving.Lines("PrecisionTarget:").Select(l => l.Contains("position=(0.00,")));
    }

    [Fact]
    public void End_TheShotList_MissionCompletedUnlocksAndKeepsTheBest_MissionFailed_TheGunHides()
    {
        Game.Play(Pistol + Start(0));
        // Ten shots at 0.2 extent each score 8.00, for 80 in total.
        var pass = ShootTen(0.2f).Concat(Game.Then("show Pistol(Clone)\nshow nextButton\nshow roundOver\nprefs\n")).ToArray();
        NoErrors(pass);
        // Each row holds the number, the score and HIT, separated by tabs.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => $"[text] Shot{i}: {i:00}\t-\t8.00\t\t-\tHIT"), pass.Lines("[text] Shot"));
        Assert.Contains("[text] roundOverCurrentScoreDisplay: 80.00", pass);
        Assert.Contains("[text] levelStatusDisplay: MISSION COMPLETED", pass);
        Assert.Contains("[anim] gameUI: End_Round_16_9", pass);
        Assert.Contains(pass, l => l.StartsWith("Pistol(Clone): active=False"));
        Assert.Contains(pass, l => l.StartsWith("nextButton:") && l.Contains("interactable=True"));
        Assert.Contains(pass, l => l.StartsWith("roundOver: active=True"));
        // A pass writes the next level's key and the best score.
        Assert.Contains("int gun0level1 1", pass);
        Assert.Contains("float bestScoreGun0level0 80", pass);

        // Replaying and shooting 1.5 extents below the centre misses every shot, and the stored
        // best stays at 80.
        var fail = Game.Then("call LevelManager Replay\nwait 3\n").Concat(ShootTen(0, -1.5f)).Concat(Game.Then("prefs\n")).ToArray();
        NoErrors(fail);
        Assert.Contains("[text] Shot1: 01\t-\t0.00\t\t-\tMISS", fail);
        Assert.Contains("[text] levelStatusDisplay: MISSION FAILED", fail);
        Assert.Contains("[android] callFlurry MG_Precision_PistolLevels***Level_1_FAILED", fail);
        Assert.Contains("float bestScoreGun0level0 80", fail);
        Assert.False(Range.gun.activeSelf);

        // The program ends; a new start on the same PlayerPrefs file shows the best and level 2 open.
        var again = Game.Restart(Pistol + "show Level2\n");
        Assert.Contains("[text] Level1BestScore: 80.00", again);
        Assert.Contains(again, l => l.StartsWith("Level2: active=True interactable=True"));
    }

    [Fact]
    public void End_EveryFifthRoundInARowAsksForTheInterstitial_ButNotWithin80sOfTheLast()
    {
        const string round = "wait 2\nkey Space\nkey Space\nwait 2\n";   // level 26: two shots
        string Replays(int n) => string.Concat(Enumerable.Repeat("call LevelManager Replay\n" + round, n));
        // Level index 25 is preset open, and the first round of the session brings one
        // interstitial.
        var first = Game.Play(Pistol + Level(25) + "call LevelManager PassLevelNotification\n" + round, "int gun0level25 1");
        Assert.Equal(1, first.Count(l => l == "[android] reklama_Home"));   // the first-start interstitial
        // Four replays make five rounds in a row, and five more make ten; the tenth falls within
        // 80 s of the fifth's interstitial.
        var fifth = Game.Then(Replays(4));
        var tenth = Game.Then(Replays(5));
        // After a 60 s wait, the fifteenth round is far enough from the last interstitial to show
        // one again.
        var fifteenth = Game.Then("wait 60\n" + Replays(5));
        NoErrors(first.Concat(fifth).Concat(tenth).Concat(fifteenth));
        Assert.Equal(new[] { 1, 0, 1 }, new[] { fifth, tenth, fifteenth }.Select(o => o.Count(l => l == "[android] reklama_Home")));
    }

    [Fact]
    public void TimedLevel_CountsDownOnceTheGunIsUp_RedAndTickingForTheLastFive_ThenAForcedShotEndsIt()
    {
        var o = Game.Play(Pistol + Level(10) + "call LevelManager PassLevelNotification\n", "int gun0level10 1").ToList();
        var red = new List<string>();
        for (int frame = 0; frame < 600; frame++)
        {
            // 600 steps of 0.0167 s cover about ten seconds of the 6 s clock.
            o.AddRange(Game.Then("wait 0.0167\n"));
            if (Range.timer.color == Color.red) red.Add(Range.timer.text);
        }
        NoErrors(o);
        Assert.Contains("[text] timeDisplay: 6 S", o);
        // The countdown starts only after the magazine is loaded, that is, once the gun is up.
        Assert.True(o.IndexOf("[text] timer: 5") > o.IndexOf("[text] bulletDisplay: 7 / 7"));
        // Substring(14) skips the "[text] timer: " label.
        Assert.Equal(new[] { "6", "5", "4", "3", "2", "1", "0" }, o.ToArray().Lines("[text] timer:").Select(l => l.Substring(14)));
        Assert.Equal(new[] { "5", "4", "3", "2", "1", "0" }, red.Distinct());
        Assert.Equal(6, o.Count(l => l == "[audio] timer: TimerTick"));
        // At zero the timer ticks, the forced shot vibrates, and the ammo text is set to 0 and
        // then emptied.
        Assert.Equal(new[] { "[text] timer: 0", "[audio] timer: TimerTick", "[android] Vibrate", "[text] bulletsLeft: 0", "[text] bulletsLeft: " }, o.SkipWhile(l => l != "[text] timer: 0").Take(5));
        Assert.Contains("[text] levelStatusDisplay: MISSION FAILED", o);
    }

    [Fact]
    public void Menus_BackButtonAndEscapeThroughEveryState_AndTheWeaponMenuLeavesForScene0()
    {
        // The script steps through the exit, settings, info and offers menus, then a notification,
        // a timed round left by Back, a round left by Escape, and the weapon menu.
        var o = Game.Play("call mainMenu SetActive true\nkey Escape\nshow exitMenu\ncall LevelManager BackButton\nshow exitMenu\n"
            + "call settingsMenu SetActive true\nkey Escape\nshow settingsMenu\ncall infoMenu SetActive true\ncall LevelManager BackButton\nshow infoMenu\n"
            + "call freeOffersMenu SetActive true\nkey Escape\nshow freeOffersMenu\ncall mainMenu SetActive false\n"
            + Pistol + Level(10) + "key Escape\nshow notificationMenu\nshow selectPrecisionLevels\n"
            + Start(10) + "call LevelManager BackButton\nshow gameUI\nshow selectPrecisionLevels\nshow PrecisionTarget\nwait 8\n"
            + Start(0) + "key Escape\nshow gameUI\nkey Escape\nshow selectPrecisionLevels\nshow chooseWeaponMenu\n"
            + "call LevelManager SelectWeapon 0\ncall LevelManager BackButton\nshow chooseWeaponMenu\ncall LevelManager BackButton\nwait 0.5\n"
            + Pistol + "key Escape\nkey Escape\nwait 0.5\n", "int gun0level10 1");
        NoErrors(o);
        // Only the first two words of each show line are compared, in the order the shows were
        // issued.
        Assert.Equal(new[] { "exitMenu: active=True", "exitMenu: active=False", "settingsMenu: active=False", "infoMenu: active=False", "freeOffersMenu: active=False",
                             "notificationMenu: active=False", "selectPrecisionLevels: active=True", "gameUI: active=False", "selectPrecisionLevels: active=True", "PrecisionTarget: active=False",
                             "gameUI: active=False", "selectPrecisionLevels: active=False", "chooseWeaponMenu: active=True", "chooseWeaponMenu: active=True" },
            o.Where(l => l.Contains(": active=")).Select(l => string.Join(" ", l.Split(' ').Take(2))));
        // The timed round left by Back stops its countdown: no forced shot ends it later.
        Assert.DoesNotContain("[android] callFlurry MG_Precision_PistolLevels***Level_11_FAILED", o);
        // Leaving the weapon menu twice and leaving the menus at the end each load the loading
        // scene and then the range.
        Assert.Equal(new[] { "[scene] loading", "[scene] range", "[scene] loading", "[scene] range", "[scene] loading", "[scene] range" }, o.Lines("[scene]"));
    }

    [Fact]
    public void Menus_AfterTheRound_ReplayPlaysItAgain_NextOpensTheNextLevel_HomeReturnsToTheRange()
    {
        // After ten shots, Escape hides the round-over screen and the shot rows and returns to the
        // level list; the level is then started and played again.
        var escape = Game.Play(Pistol + Start(0) + TenShots + "key Escape\nshow roundOver\nshow Shot1\nshow selectPrecisionLevels\nshow gameUI\n" + Start(0) + TenShots, "int gun0level1 1");
        Assert.Equal(new[] { "roundOver: active=False", "Shot1: active=False", "selectPrecisionLevels: active=True", "gameUI: active=False" },
            escape.Where(l => l.Contains(": active=")).Select(l => string.Join(" ", l.Split(' ').Take(2))));
        var replay = Game.Then("call LevelManager Replay\nshow roundOver\nwait 3\n");
        Assert.Contains(replay, l => l.StartsWith("roundOver: active=False"));
        // The target keeps only its two own children once Replay clears the marks.
        Assert.Equal(2, Range.precisionTarget.transform.childCount);   // the marks are gone
        Assert.Contains("[anim] gameUI: Start_Round_16_9", replay);
        Assert.Contains("[text] bulletsLeft: 10", replay);
        // Ten shots pass level 1, then Next hides the shot rows and opens level 2, and one shot is
        // fired in it.
        var next = Game.Then(TenShots + "call LevelManager PlayNextPrecisionLevel\nshow Shot1\nshow roundOver\n" + Start(1) + "show roundOver\nkey Space\nwait 0.5\n");
        Assert.Contains(next, l => l.StartsWith("Shot1: active=False"));
        Assert.Equal(new[] { true, false }, next.Lines("roundOver:").Select(l => l.Contains("active=True")));   // the level button hides it
        Assert.Contains("[text] levelID: Level 2", next);
        // The level name contains a literal backslash-n.
        Assert.Contains("[text] levelNameDisplay: Level\\n2", next);
        Assert.Contains("[text] bulletsLeft: 9", next);
        var home = Game.Then("call LevelManager PrecisionHome\nwait 0.5\ncall LevelManager SelectGameMode 0\n");
        NoErrors(replay.Concat(next).Concat(home));
        Assert.Equal(new[] { "[scene] loading", "[scene] range" }, home.Lines("[scene]"));
        Assert.True(Range.chooseWeaponMenu.activeSelf);
    }

    // ---- the rules ----

    [Fact]
    public void HitValue_TenAtTheCentre_FallingToZeroAtOneExtent_MissOffTheTarget()
    {
        // Index 1 is pistol level 2, which requires 75.
        Game.Play(Pistol + Start(1), "int gun0level1 1");
        var o = Shoot(0).Concat(Shoot(0.5f)).Concat(Shoot(0.8f, -0.8f)).Concat(Shoot(0, -1.5f)).ToArray();
        NoErrors(o);
        // The scores are 10 at the centre and 5 half an extent out, and both coordinates at 0.8
        // already give 0. A shot 1.5 extents below misses. Substring(21) skips the label and its
        // space.
        Assert.Equal(new[] { "10.00", "5.00", "0", "MISS" }, o.Lines("[text] scoreDisplay").Select(l => l.Substring(21)));
        // The combo display shows the 15 scored so far against the 75 required.
        Assert.Equal("15.00/75.00", Range.comboDisplay.text);
        // Two children of the target's own plus three marks; the miss adds none.
        Assert.Equal(5, Range.precisionTarget.transform.childCount);   // the miss off the target leaves no mark
    }

    [Fact]
    public void Reload_LoadsAFullMagazine_OrNoMoreThanTheAmmoLeft()
    {
        var o = Game.Play(Pistol + Start(0) + "key Space\nwait 0.3\nkey Space\nwait 0.3\nkey R\nwait 3\n"
            + string.Concat(Enumerable.Repeat("key Space\nwait 0.1\n", 7)) + "wait 3\n");
        NoErrors(o);
        // Two shots take 7 to 5, and R refills to 7 from the 8 left. Seven shots empty it, and the
        // automatic reload loads only the 1 round still left of 10.
        Assert.Equal(new[] { "0", "7", "6", "5", "7", "6", "5", "4", "3", "2", "1", "0", "1" }, o.Lines("[text] bulletDisplay").Select(l => l.Substring(22).Split(' ')[0]));
    }

    [Fact]
    public void BestScore_OnlyRises()
    {
        Game.Play(Pistol + Start(0), "float bestScoreGun0level0 85");
        // 80 is below the stored 85, so the stored best is kept; the next round's 90 replaces it.
        var lower = ShootTen(0.2f).Concat(Game.Then("prefs\ncall LevelManager Replay\nwait 3\n")).ToArray();
        var higher = ShootTen(0.1f).Concat(Game.Then("prefs\n")).ToArray();
        var o = lower.Concat(higher).ToArray();
        NoErrors(o);
        // Substring(37) skips the round-over score label.
        Assert.Equal(new[] { "80.00", "90.00" }, o.Lines("[text] roundOverCurrentScoreDisplay").Select(l => l.Substring(37)));
        Assert.Contains("[text] levelStatusDisplay: MISSION COMPLETED", o);
        Assert.DoesNotContain("[text] levelStatusDisplay: MISSION FAILED", o);
        Assert.Equal(new[] { "float bestScoreGun0level0 85", "float bestScoreGun0level0 90" }, o.Lines("float"));
    }

    [Fact]
    public void UnlockKey_APassWritesGunWLevelNPlus1_ForThatWeaponOnly()
    {
        // Rifle level 2 is preset open; it is failed first and then passed.
        Game.Play(Rifle + Start(1), "int gun1level1 1");
        var fail = ShootTen(0, -1.5f).Concat(Game.Then("show nextButton\nprefs\n")).ToArray();
        Assert.Contains(fail, l => l.StartsWith("nextButton:") && l.Contains("interactable=False"));
        Assert.DoesNotContain(fail, l => l.StartsWith("int gun1level2"));
        var pass = Game.Then("call LevelManager Replay\nwait 3\n").Concat(ShootTen(0)).Concat(Game.Then("show nextButton\nprefs\nkey Escape\nshow Level3Lock\nkey Escape\n" + Weapon(0) + "show Level3Lock\nshow Level2Lock\n")).ToArray();
        NoErrors(fail.Concat(pass));
        Assert.Contains("[text] levelStatusDisplay: MISSION COMPLETED", pass);
        Assert.Contains(pass, l => l.StartsWith("nextButton:") && l.Contains("interactable=True"));
        Assert.Equal(new[] { "int gun1level1 1", "int gun1level2 1" }, pass.Where(l => l.StartsWith("int gun")));
        // Rifle level 3 opens; the pistol's levels 3 and 2 stay locked.
        Assert.Equal(new[] { "False", "True", "True" }, pass.Lines("Level").Where(l => l.Contains("Lock:")).Select(l => l.Split('=', ' ')[2]));
    }

    [Fact]
    public void ForcedShot_AtZero_EndsTheRoundWithAmmoLeft_WithoutSoundMarkOrScore()
    {
        Game.Play(Rifle + Level(10) + "call LevelManager PassLevelNotification\n", "int gun1level10 1");
        var shot = Shoot(0.5f);
        Assert.Contains("[text] scoreDisplay: 5.00", shot);
        // The 8 s wait lets the clock run out, and the forced shot ends the round with seven
        // rounds still left.
        var o = shot.Concat(Game.Then("wait 8\n")).ToArray();
        NoErrors(o);
        Assert.Equal(1, o.Count(l => l == "[audio] LevelManager: RifleShot"));
        Assert.Equal(3, Range.precisionTarget.transform.childCount);   // the one aimed shot's mark
        Assert.Contains("[text] roundOverCurrentScoreDisplay: 5.00", o);
        // Row 1 is the aimed hit, and rows 2 to 8 show 0.00 with no HIT or MISS.
        Assert.Equal(new[] { "01\t-\t5.00\t\t-\tHIT" }.Concat(Enumerable.Range(2, 7).Select(i => $"{i:00}\t-\t0.00\t\t-\t")), o.Lines("[text] Shot").Select(l => l.Substring(l.IndexOf(": ") + 2)));
        Assert.Contains("[text] levelStatusDisplay: MISSION FAILED", o);
    }
}
