/*
 * Covers the range scene's side features: the reward video after repeated fails, the settings
 * toggles, clouds, sign-in, the leaderboard, and the linear and rotating target modes. Round
 * composes the button calls a player uses to start a precision round, and the failure-streak
 * strings build up to the third fail where the video is offered. Get reaches a live component by
 * object name so a test can inspect state the log does not show, and Number parses the last token
 * of a line. Game.Then continues the session that Game.Play started, and Game.Play's extra
 * arguments preset stored prefs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The range: the reward video, the settings, the clouds, the leaderboard and sign-in,
/// and the target modes, each through the player's commands.
/// </summary>
public class RangeExtrasTests
{
    /// <summary>
    /// Selects mode 0, the weapon class scale, the weapon and a zero-based level, confirms the
    /// notification, and waits 3 s for the gun to rise.
    /// </summary>
    static string Round(int scale, int weapon, int level) =>
        $"call LevelManager SelectGameMode 0\ncall LevelManager GetGunLevelScale {scale}\ncall LevelManager SelectWeapon {weapon}\n" +
        $"call LevelManager SelectPrecisionLevel {level}\ncall LevelManager PassLevelNotification\nwait 3\n";

    // Pistol level 1 (10 shots, 64 required) with the gun pushed off the target: a failed round.
    static readonly string FailedRound = "axis Horizontal 1\nwait 3\naxis Horizontal 0\n" +
        string.Concat(Enumerable.Repeat("key Space\nwait 0.2\n", 7)) + "wait 3\n" + string.Concat(Enumerable.Repeat("key Space\nwait 0.2\n", 3)) + "wait 2\n";

    // Pistol level 11 is timed (6 s): waiting out the clock fails it.
    const string TimedPrefs = "int gun0level10 1";
    /// <summary>
    /// The first run of the timed level fails by waiting out its clock, and a Replay fails it a
    /// second time. Before the third run, a reward-video status message is sent to
    /// GameModeSelection, so the third fail can offer the video.
    /// </summary>
    static readonly string ThreeTimedFails = Round(1, 0, 10) + "wait 9\ncall LevelManager Replay\nwait 12\n" +
        "call LevelManager Replay\nsend GameModeSelection IzAS_statusRewardVideo ima\nwait 12\n";

    /// <summary>
    /// When several objects share the name, Last takes the one listed last.
    /// </summary>
    static T Get<T>(string name) => Engine.AllObjects().Last(g => g.name == name).GetComponent<T>();
    /// <summary>
    /// Takes the text after the last space and parses it with the invariant culture, so "[text]
    /// scoreDisplay: 5.00" gives 5.
    /// </summary>
    static float Number(string line) => float.Parse(line.Substring(line.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);

    [Fact]
    public void RewardVideo_OfferedOnTheThirdFail_WatchedGivesFiveSecondsAndTwoShots_AndUnlocksTheWeapon()
    {
        // On the offer screen the video is shown. After-video content is hidden right away and
        // active after 1.1 s. The bonus is then claimed and two shots are fired in it, and a final
        // message to GameModeSelection precedes the prefs dump.
        var o = Game.Play(ThreeTimedFails + "show bonusTimeText1\ncall LevelManager ShowVideoAd\nshow afterRewardVideo\nwait 1.1\n" +
            "show afterRewardVideo\nshow bonusTimeText\ncall LevelManager ClaimBonusAfterVideo\nwait 3\nkey Space\nwait 0.3\nkey Space\nwait 1\n" +
            "send GameModeSelection IzAS_OdgledaoVideo x\nprefs", TimedPrefs);

        Assert.Single(o.Lines("[android] ImaLiVideoReward"));
        Assert.Contains("bonusTimeText1: active=True", o.Lines("bonusTimeText1:")[0]);
        Assert.Contains("[android] ShowRewardVide0", o);
        // The first afterRewardVideo check is taken straight after ShowVideoAd and the second 1.1
        // s later, hence false then true.
        Assert.Equal(new[] { false, true }, o.Lines("afterRewardVideo:").Select(l => l.Contains("active=True")));
        Assert.Contains("bonusTimeText: active=True", o.Lines("bonusTimeText:")[0]);
        // Everything from the bonus-time line onward belongs to the bonus round.
        var after = o.SkipWhile(l => !l.StartsWith("bonusTimeText:")).ToArray();
        Assert.Equal("[text] bulletsLeft: 2", after.Lines("[text] bulletsLeft:")[0]);
        Assert.Equal("[text] timer: 5", after.Lines("[text] timer:")[0]);
        var shots = after.Lines("[text] scoreDisplay:").Select(Number).ToArray();
        Assert.Equal(2, shots.Length);
        // The round-over total after the bonus must equal the sum of the two bonus shots, to two
        // decimals.
        Assert.Equal(shots.Sum(), Number(after.Lines("[text] roundOverCurrentScoreDisplay:").Last()), 2);
        // The bonus shots fill rows Shot8 and Shot9, and the third tab-separated field of each row
        // must match the shot's value formatted to two places.
        Assert.Equal(shots.Select(s => s.ToString("0.00", CultureInfo.InvariantCulture)), new[] { "Shot8", "Shot9" }.Select(n => after.Lines($"[text] {n}:").Last().Split('\t')[2]));
        Assert.Contains("int gun0unlocked 1", o);
        Assert.DoesNotContain(o, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void RewardVideo_Skipped_EndsTheRoundWithoutBonus()
    {
        // Skipping the video closes its menu and ends the round straight away.
        var o = Game.Play(ThreeTimedFails + "show videoAdMenu\ncall LevelManager SkipWatchingVideo\nwait 2\nshow videoAdMenu\nshow roundOver", TimedPrefs);
        var menu = o.Lines("videoAdMenu:");
        Assert.Contains("active=True", menu[0]);
        Assert.Contains("active=False", menu[1]);
        var after = o.SkipWhile(l => !l.StartsWith("videoAdMenu:")).ToArray();
        Assert.Contains("[anim] gameUI: End_Round_16_9", after);
        // No bulletsLeft line after the offer means no bonus round was started.
        Assert.Empty(after.Lines("[text] bulletsLeft:"));
        Assert.Contains(o, l => l.StartsWith("roundOver: active=True"));
        Assert.DoesNotContain(o, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void BonusShots_AreTwo_ScoredAfterTheRound_AndShownInRed()
    {
        string start = Round(1, 0, 0);
        // Three failed pistol rounds are played, with the video status sent before the third. The
        // video is then watched and the bonus claimed, and Space is pressed three times, of which
        // only two presses are expected to score.
        var o = Game.Play(start + FailedRound + "call LevelManager Replay\nwait 3\n" + FailedRound +
            "call LevelManager Replay\nsend GameModeSelection IzAS_statusRewardVideo ima\nwait 3\n" + FailedRound +
            "show videoAdMenu\ncall LevelManager ShowVideoAd\nwait 1.1\ncall LevelManager ClaimBonusAfterVideo\nwait 3\n" +
            "key Space\nwait 0.3\nkey Space\nwait 0.3\nkey Space\nwait 1");

        var after = o.SkipWhile(l => !l.StartsWith("videoAdMenu: active=True")).ToArray();
        // The total before the bonus is the last round-over score printed before the offer menu
        // appears.
        var before = Number(o.TakeWhile(l => !l.StartsWith("videoAdMenu:")).ToArray().Lines("[text] roundOverCurrentScoreDisplay:").Last());
        var shots = after.Lines("[text] scoreDisplay:").Select(Number).ToArray();
        Assert.Equal(2, shots.Length);
        // The bonus adds the two shots on top of the earlier total, to two decimals.
        Assert.Equal(before + shots.Sum(), Number(after.Lines("[text] roundOverCurrentScoreDisplay:").Last()), 2);
        // The bonus shots take rows 11 and 12, after the level's ten.
        Assert.Equal(2, after.Lines("[text] Shot11:").Length + after.Lines("[text] Shot12:").Length);
        var rows = Get<Transform>("scoreHolder");
        // Children are zero-based: child 9 is the tenth regular row in white, and children 10 and
        // 11 are the red bonus rows.
        Assert.Equal(new[] { Color.white, Color.red, Color.red }, new[] { 9, 10, 11 }.Select(i => rows.GetChild(i).GetComponent<Text>().color));
        Assert.DoesNotContain(o, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void Effects_OffMutesEverySource_AndANewStartKeepsIt()
    {
        // With effects switched off before the round, neither the button sound nor the shot logs
        // any audio, and the setting is stored as effects 1.
        var first = Game.Play("call settingsMenu SetActive true\nset effectsToggle off\ncall LevelManager ClickAuido\n" +
            Round(1, 0, 0) + "key Space\nwait 1\nprefs");
        Assert.Empty(first.Lines("[audio]"));
        var kept = first.Lines("int effects");
        Assert.Equal(new[] { "int effects 1" }, kept);

        // A new session starts with the stored pref. The toggle reads off and the first ClickAuido
        // is silent. After the toggle is turned on, ClickAuido gives the only audio line.
        var second = Game.Play("show effectsToggle\ncall LevelManager ClickAuido\ncall settingsMenu SetActive true\nset effectsToggle on\ncall LevelManager ClickAuido", kept);
        Assert.Contains("isOn=False", second.Lines("effectsToggle:")[0]);
        Assert.Equal(new[] { "[audio] LevelManager: NextButton" }, second.Lines("[audio]"));
    }

    [Fact]
    public void Settings_VibrationSensitivityLinksAndMusic()
    {
        // A sniper round with one shot is played, then the sensitivity is set, both links are
        // opened, and a button is clicked.
        var o = Game.Play(Round(3, 2, 0) + "key Space\nwait 2\nset sensitivitySlider 2.5\n" +
            "call LevelManager OpenURL https://example.org/more\ncall LevelManager OpenPrivaciPolicy\ncall LevelManager ClickAuido\nprefs");
        Assert.Single(o.Lines("[android] Vibrate"));
        Assert.Contains("float sensitivity 2.5", o);
        Assert.Equal(new[] { "[url] https://example.org/more", "[url] https://privacy.example/privacy-policy/" }, o.Lines("[url]"));
        Assert.Equal("[audio] LevelManager: NextButton", o.Last(l => l.StartsWith("[audio]")));
        var music = Get<UIScript>("UIScript").music;
        // The music stays at zero while the round is on; Back fades it in, mid-way after half a
        // second and full a second later.
        Assert.Equal(0f, music.volume);
        Game.Then("call LevelManager BackButton\nwait 0.5");
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Game.Then("wait 1");
        Assert.Equal(1f, music.volume);

        // Switched off in the settings: stored, kept by a level choice, and no shot vibrates, nor in the gun simulator.
        var off = Game.Play("call settingsMenu SetActive true\nset vibrationToggle off\n" + Round(3, 2, 0) + "show vibrationToggle\nkey Space\nwait 1\n" +
            "load sig556\nwait 0.1\nclick clip_full\nclick rel_button\nclick lock\nclick trigger\nwait 0.5\nprefs");
        Assert.Empty(off.Lines("[android] Vibrate"));
        Assert.Single(off.Lines("[audio] LevelManager: SniperShot"));
        Assert.Single(off.Lines("[audio] trigger: GunShot"));
        Assert.Contains("isOn=False", off.Lines("vibrationToggle:")[0]);
        Assert.Contains("int vibrationOn 1", off);
        // Turning vibration back on in the same session restores the vibration for the next shot.
        var on = Game.Then("load range\nwait 0.5\ncall settingsMenu SetActive true\nset vibrationToggle on\n" + Round(3, 2, 0) + "key Space\nwait 1\n");
        Assert.Single(on.Lines("[android] Vibrate"));
    }

    [Fact]
    public void Clouds_CrossInTheLevelColour_OneBringsTheNext_LeavingClearsTheSky()
    {
        string clouds = string.Concat(Enumerable.Range(1, 6).Select(i => $"show Cloud{i}\n"));
        // Before the wait exactly one cloud is out. After 101 s between one and six are out, and
        // after Back none are.
        var o = Game.Play(Round(1, 0, 10) + clouds + "wait 101\n" + clouds + "call LevelManager BackButton\n" + clouds, TimedPrefs);
        var shown = o.Lines("Cloud").Select(l => l.Contains("active=True")).ToArray();
        Assert.Equal(1, shown.Take(6).Count(a => a));
        Assert.InRange(shown.Skip(6).Take(6).Count(a => a), 1, 6);
        Assert.Equal(0, shown.Skip(12).Count(a => a));
        var manager = Get<CloudManagerScript>("cloudManager");
        Assert.Equal(0, manager.activeClouds);
        // A cloud takes the manager's road colour.
        Assert.Equal(manager.roadColor, Get<SpriteRenderer>("Cloud1").color);
    }

    [Fact]
    public void SignIn_AtStart_PictureToSettings_LogOutStays_LogInAgain()
    {
        // At start the player is signed in: the name shows, the log-in button is hidden, and the
        // settings icon gets the player picture.
        var o = Game.Play("wait 1\nshow LogInButton\nshow LogOutButton\ncall Playservices GetIconForSettingsMenu");
        Assert.Contains("[text] UserName: Player", o);
        Assert.Contains("active=False", o.Lines("LogInButton:")[0]);
        Assert.Contains("active=True", o.Lines("LogOutButton:")[0]);
        var icon = Get<RawImage>("settingsIcon");
        Assert.Equal("PlayerPicture", icon.texture.name);

        // A fresh session logs out: the name falls back to the log-in text and both icons use the
        // default texture.
        o = Game.Play("wait 1\ncall Playservices LogOut\nwait 3\nshow UserName\nshow LogInButton");
        Assert.Contains("text=\"Log In\"", o.Lines("UserName:")[0]);
        Assert.Contains("active=True", o.Lines("LogInButton:")[0]);
        Assert.Equal("DefaultUserIcon", Get<RawImage>("settingsIcon").texture.name);
        Assert.Equal("DefaultUserIcon", Get<RawImage>("UserImg").texture.name);

        // Game.Then continues the logged-out session, so the log-in call restores the name.
        o = Game.Then("call Playservices LogIn\nwait 1");
        Assert.Contains("[text] UserName: Player", o);
    }

    [Fact]
    public void Leaderboard_ReportsTheBestScoresOfEveryWeaponAndLevel_AndShowsIt()
    {
        // The three stored bests are presets; the same total is reported twice and displayed
        // twice.
        var o = Game.Play("call LevelManager PrecisionHome\nwait 1\n" +
            "call LevelManager SelectGameMode 0\ncall LevelManager GetGunLevelScale 3\ncall LevelManager SelectWeapon 2\n" +
            "call LevelManager LeaderBoardUI\ncall Playservices ShowLeaderboard",
            "float bestScoreGun0level49 10.25", "float bestScoreGun2level29 55.5", "float bestScoreGun1level0 1.004");
        Assert.Equal(new[] { "[leaderboard] reported 6675 to YOUR_LEADERBOARD_ID", "[leaderboard] reported 6675 to YOUR_LEADERBOARD_ID",
            "[leaderboard] YOUR_LEADERBOARD_ID: 6675", "[leaderboard] YOUR_LEADERBOARD_ID: 6675" }, o.Lines("[leaderboard]"));
        Assert.DoesNotContain(o, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void LinearTargets_SpawnInTurnAndCrossToTheEnd_AndAHitDownScores()
    {
        // The second target is checked at 1 s and again at 3.5 s, the first at 6.5 s, and three
        // hits then take the second one down.
        var o = Game.Play("call LinearTargetControl SpawnTargets\nwait 1\nshow LinearTarget1\nshow LinearTarget2\nwait 2.5\nshow LinearTarget2\n" +
            "wait 3\nshow LinearTarget1\nsend LinearTarget2 ReduceHP\nsend LinearTarget2 ReduceHP\nsend LinearTarget2 ReduceHP\nshow LinearTarget2");
        var s = o.Lines("LinearTarget");
        Assert.Contains("active=True", s[0]);
        // At 1 s the first target has entered from the left at x -4.95, and by the later check it
        // has reached x 8.
        Assert.Contains("position=(-4.95, 2.00", s[0]);
        Assert.Contains("active=False", s[1]);
        Assert.Contains("active=True", s[2]);
        Assert.Contains("position=(8.00, 2.00", s[3]);
        Assert.Contains("active=False", s[4]);
        // The hit that takes a target down scores once and sets the combo to 1.
        Assert.Equal("[text] comboDisplay: 1", o.Lines("[text] comboDisplay:").Single());
    }

    [Fact]
    public void RotatingTargets_RiseAndGoDownAfterFourToSevenSeconds_AHitChangesColourByHP_AndScores()
    {
        // GenerateTargets raises exactly one target, whose first child's colour encodes its HP.
        Game.Play("call LevelManager GenerateTargets");
        var manager = LevelManagerScript.Instance.GetComponent<RotatingTargetManager>();
        var first = manager.targets.Single(t => t.activeSelf);
        var colour = first.transform.GetChild(0).GetComponent<SpriteRenderer>();
        var steps = new[] { Color.yellow, Color.magenta, Color.red };
        // The colour's index in steps plus one is the HP: yellow 1, magenta 2, red 3.
        int hp = Array.IndexOf(steps, colour.color) + 1;
        Assert.InRange(hp, 1, 3);
        string[] o = null;
        // Each hit steps the colour down the array, for example red to magenta to yellow; the last
        // hit sends the target down.
        for (int i = hp - 1; i >= 0; i--)
        {
            o = Game.Then("send Target ReduceHP");
            if (i > 0) Assert.Equal(steps[i - 1], colour.color);
        }
        // Only the final hit's output is checked: combo 1, a score equal to the starting HP, then
        // GoDown.
        Assert.Equal(new[] { "[text] comboDisplay: 1", $"[text] scoreDisplay: {hp}", $"[anim] {first.name}: GoDown" },
            o.Where(l => l.StartsWith("[text]") || l.StartsWith("[anim]")));
        Game.Then("wait 0.75");
        Assert.False(first.activeSelf);

        GameObject next;
        while ((next = manager.targets.FirstOrDefault(t => t.activeSelf)) == null) Game.Then("wait 0.017");
        int frames = 1;
        while (!Game.Then("wait 0.017").Contains($"[anim] {next.name}: GoDown")) frames++;
        // Frames are converted at 60 per second, and the target must stay up between about four
        // and seven seconds.
        Assert.InRange(frames / 60f, 3.9f, 7.1f);
    }

    [Fact]
    public void RotatingTargets_CountOnlyRaisedOnesUpToMaxTargets_DropOnce_AndComboCapsAtNineThenResets()
    {
        Game.Play("");
        var manager = LevelManagerScript.Instance.GetComponent<RotatingTargetManager>();
        manager.maxTargets = 2;   // as the inspector may set it, below the four targets and the scene's 3
        Game.Then("call LevelManager GenerateTargets");
        // Holds the frame of each target's last GoDown; -100 means a never-dropped target counts
        // as up from the start.
        var downAt = new int[manager.targets.Length];
        Array.Fill(downAt, -100);
        var lines = new System.Collections.Generic.List<string>();
        bool full = false;
        // 7200 frames is two minutes at 60 frames per second.
        for (int f = 0; f < 7200; f++)
        {
            // 20 s untouched (the count fills up), 40 s of quick hits, then slow ones that land
            // late in a target's life, near its countdown.
            bool hit = f < 3600 ? f > 1200 && f % 40 == 0 : f % 170 == 0;
            var o = Game.Then(hit ? "send Target ReduceHP" : "wait 0.017");
            lines.AddRange(o);
            for (int i = 0; i < downAt.Length; i++) if (o.Contains($"[anim] RotatingTarget{i + 1}: GoDown")) downAt[i] = f;
            // A target counts only while active and at least 45 frames after its last GoDown. That
            // matches the 0.75 s it takes to hide, so a dropping target leaves the count once, at
            // GoDown.
            int up = Enumerable.Range(0, downAt.Length).Count(i => manager.targets[i].activeSelf && f - downAt[i] >= 45);
            Assert.Equal(up, manager.activeTargets);
            Assert.InRange(manager.activeTargets, 0, manager.maxTargets);
            full |= manager.activeTargets == manager.maxTargets;
        }
        Assert.True(full);

        // The combo lines must run exactly 1 to 9, with no repeats and nothing above 9.
        var combos = lines.ToArray().Lines("[text] comboDisplay:").Select(Number).ToArray();
        Assert.Equal(Enumerable.Range(1, 9).Select(i => (float)i), combos);
        var scores = new[] { 0f }.Concat(lines.ToArray().Lines("[text] scoreDisplay:").Select(Number)).ToArray();
        Assert.True(scores.Length > 12);
        // Each score step divided by the combo at that hit, which is k capped at 9, must equal a
        // target's HP. For example, the 12th hit on a 2-HP target adds 18.
        for (int k = 1; k < scores.Length; k++)
        {
            float value = (scores[k] - scores[k - 1]) / Math.Min(k, 9);
            Assert.Contains(value, new[] { 1f, 2f, 3f });
        }

        LevelManagerScript.Instance.ChangeComboAndScore(0, 0);   // a miss, as FireBullet's target branches report it
        Assert.Equal("0", Get<Text>("comboDisplay").text);
        // After the reset, the next hit shows combo 1 again.
        var after = Game.Then(string.Concat(Enumerable.Repeat("send Target ReduceHP\nwait 0.5\n", 6)));
        Assert.Equal("[text] comboDisplay: 1", after.Lines("[text] comboDisplay:")[0]);
    }
}
