/*
 * Each test plays a short script through Game.Play ("load" a gun scene, "wait" seconds, "click",
 * "press" and "release" named objects) and checks the printed lines: animations, sounds,
 * particles, Android calls and the bullet counter text. The helpers below pick those lines out of
 * the output. Game.Play leaves the world as the script ended, so some tests then read game statics
 * or scene objects directly, or run one more command with Player.Execute.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The gun simulator's SIG 556, M40, Thompson, XM8 and P238, handled by touch in their scenes.
/// </summary>
public class GunSimulatorTests
{
    // Magazine in, cocked, safety off.
    const string Sig = "load sig556\nwait 0.1\nclick clip_full\nclick rel_button\nclick lock\n";
    // Magazine in and cocked; the selector still on locked.
    const string Xm8 = "load xm8\nwait 0.1\nclick xm8_027_clip_button\nclick xm8_027_reload_part\n";

    /// <summary>
    /// Only whole lines that match exactly are counted, so "[audio] trigger: GunShot" does not also
    /// count lines that merely start with it.
    /// </summary>
    static int Count(string[] lines, string line) => lines.Count(l => l == line);
    /// <summary>
    /// Gives the bullet counter values in order, for example "[text] txt_bullets_num: 29/30"
    /// becomes "29/30". Text prints only when its value changes, so a step that leaves the count
    /// the same adds nothing here.
    /// </summary>
    static string[] Counter(string[] lines) => lines.Lines("[text] txt_bullets_num: ").Select(After).ToArray();
    /// <summary>
    /// If ": " is missing, IndexOf gives -1 and the cut starts at index 1, dropping only the first
    /// character.
    /// </summary>
    static string After(string l) => l.Substring(l.IndexOf(": ") + 2);
    static void NoError(string[] lines) => Assert.DoesNotContain(lines, l => l.StartsWith("[error]"));

    /// <summary>MasterParent's turn in degrees, either side of zero.</summary>
    static float Tilt()
    {
        // Euler angles come back in 0 to 360, so a small turn to the other side reads near 360.
        float z = GameObject.Find("MasterParent").transform.eulerAngles.z;
        // Maps the upper half to negative values: 350 becomes -10, while 10 stays 10.
        return z > 180 ? z - 360 : z;
    }

    [Fact]
    public void Sig556_FiresAutomaticallyWhileHeld_WithEveryEffect_AndNotOnSafe()
    {
        // The Sig prefix leaves the gun ready. Holding for 0.45 s gives four shots. The second
        // lock click puts the safety back on, so the final trigger click must not fire.
        var o = Game.Play(Sig + "press trigger\nwait 0.45\nrelease\nwait 1.5\nclick lock\nclick trigger\n");
        NoError(o);
        // Each of the two lock clicks plays one selector animation, which is also why two cock
        // sounds are expected.
        Assert.Equal(new[] { "[anim] lock: locked_auto", "[anim] lock: auto_locked" }, o.Lines("[anim] lock"));
        Assert.Equal(2, Count(o, "[audio] lock: cock"));
        Assert.Equal(4, Count(o, "[audio] trigger: GunShot"));
        foreach (var effect in new[] { "[particles] eff_pucaj", "[android] Vibrate", "[particles] Caure", "[audio] trigger: Shells_falls" })
            Assert.Equal(4, Count(o, effect));
        Assert.Contains("[anim] MasterParent: Sig_556_recoil", o);
        // Inserting the magazine gives 30/30, and the cocking that follows does not lower it. Each
        // of the four shots then takes one round: 30 − 4 = 26.
        Assert.Equal(new[] { "0/30", "30/30", "29/30", "28/30", "27/30", "26/30" }, Counter(o));
    }

    [Fact]
    public void M40_SharesTheSig556Lock_AndWorksItsBoltPanelAndMagazineButton()
    {
        // Two shots are fired in 0.2 s. Then the safety goes back on, so the trigger click fires
        // nothing. After 0.3 s the magazine is taken out again.
        var o = Game.Play("load m40\nwait 0.1\nclick clip_full\nclick rel_button\nclick lock\npress trigger\nwait 0.2\nrelease\nclick lock\nclick trigger\nwait 0.3\nclick clip_full\n");
        NoError(o);
        Assert.Equal(new[] { "[anim] lock: locked_auto", "[anim] lock: auto_locked" }, o.Lines("[anim] lock"));
        Assert.Equal(2, Count(o, "[audio] trigger: GunShot"));
        Assert.Contains("[anim] MasterParent: M40_Smajser_recoil", o);
        Assert.Contains("[anim] rel_panel: rel_panel", o);
        Assert.Contains("[anim] clip_button: clip_button_down", o);
        // Pulling the magazine at 28/30 leaves only the chambered round, shown as 1/30.
        Assert.Equal(new[] { "0/30", "30/30", "29/30", "28/30", "1/30" }, Counter(o));
    }

    [Fact]
    public void Thompson_HasNoSafety_FiresOnceLoadedAndCocked_AndCountsOnBulletStomp()
    {
        // The trigger click before cocking is meant to fire nothing, because only the magazine is
        // in. Holding 0.2 s then fires two rounds. The magazine goes out and back in.
        var o = Game.Play("load thompson\nwait 0.1\nclick clip_full\nclick trigger\nclick rel_button\nwait 0.2\npress trigger\nwait 0.2\nrelease\nwait 0.3\nclick clip_full\nclick clip_full\n");
        NoError(o);
        Assert.Equal(2, Count(o, "[audio] trigger: GunShot"));
        Assert.Contains("[anim] MasterParent: Tompson_recoil", o);
        Assert.Contains("[anim] rel_button: rel_part_fwd", o);
        Assert.Equal(new[] { "[audio] clip_full: clip_in", "[audio] clip_full: clip_out", "[audio] clip_full: clip_in" }, o.Lines("[audio] clip_full"));
        // Out at 28/30 leaves the chambered round (1/30). Back in adds a full magazine to it: 1 +
        // 30 = 31.
        Assert.Equal(new[] { "0/30", "30/30", "29/30", "28/30", "1/30", "31/30" }, Counter(o));
    }

    [Fact]
    public void Xm8_MagazineButton_SelectorThroughFourStates_AndTheStockFoldsAndUnfolds()
    {
        // Four selector clicks take it from locked through semi, auto and semi back to locked. One
        // stock click folds the stock.
        var o = Game.Play(Xm8 + "click xm8_027_lock\nclick xm8_027_lock\nclick xm8_027_lock\nclick xm8_027_lock\nclick xm8_027_gunstock\n");
        NoError(o);
        Assert.Equal(new[] { "[anim] xm8_027_clip_full: xm8_clip_up" }, o.Lines("[anim] xm8_027_clip_full"));
        Assert.Equal(new[] { "xm8_mode_locked_semi", "xm8_mode_semi_auto", "xm8_mode_auto_semi", "xm8_mode_semi_locked" },
            o.Lines("[anim] xm8_027_lock: ").Select(After).ToArray());
        // The Animation indexer gives the state of that clip, and the second stock click changes
        // its speed.
        var stock = GameObject.Find("xm8_027_gunstock").GetComponent<Animation>()["xm8_gunstock_right"];
        Assert.Equal(2f, stock.speed);
        // Player.Execute runs one more command in the world the last Play left, without a reset.
        Player.Execute("click xm8_027_gunstock");
        Assert.Equal(-2f, stock.speed);
        Assert.True(xm8_lock.xm8_locked);

        // A fresh run with one selector click (semi). A single trigger click fires once, and the
        // magazine button then drops the magazine, leaving 1/30.
        o = Game.Play(Xm8 + "click xm8_027_lock\nclick xm8_027_trigger\nwait 0.3\nclick xm8_027_clip_button\n");
        NoError(o);
        Assert.Equal(1, Count(o, "[audio] xm8_027_trigger: GunShot"));
        Assert.Contains("[particles] Smoke", o);
        Assert.Contains("[anim] MasterParent: xm8_recoil_back", o);
        Assert.Contains("[anim] xm8_027_clip_full: xm8_clip_down", o);
        Assert.Equal(new[] { "0/30", "30/30", "29/30", "1/30" }, Counter(o));
    }

    [Fact]
    public void P238_SevenRounds_SafetyOnAndOff_SlideStaysBackAfterTheLast_AndTheHammer()
    {
        // The script inserts the magazine, racks the slide and takes the safety off, then fires
        // seven times. With the slide held back it taps the hammer and cycles the magazine out and
        // in. It then releases the slide, puts the safety on, taps the hammer again and pulls the
        // trigger.
        string script = "load p238\nwait 0.1\nclick p238_028_clip_empty\nclick p238_028_reload_part\nclick p238_028_lock\n"
            + string.Concat(Enumerable.Repeat("click p238_028_trigger\nwait 0.2\n", 7))
            + "click p238_028_back_trigger\nclick p238_028_clip_empty\nclick p238_028_clip_empty\nclick p238_028_reload_part\nclick p238_028_lock\nclick p238_028_back_trigger\nclick p238_028_trigger\n";
        var o = Game.Play(script);
        NoError(o);
        // The last trigger pull comes after the safety is back on, so only the seven shots of the
        // magazine fire.
        Assert.Equal(7, Count(o, "[audio] p238_028_trigger: GUN_FIRE"));
        // After the seventh shot the count reads 0/7. Taking the magazine out prints nothing new,
        // and putting it back in shows 7/7.
        Assert.Equal(new[] { "0/7", "7/7", "6/7", "5/7", "4/7", "3/7", "2/7", "1/7", "0/7", "7/7" }, Counter(o));
        Assert.Equal(2, Count(o, "[audio] p238_028_lock: Lock"));
        // The slide runs forward after each shot but the last, and once more when it is released.
        Assert.Equal(1 + 6 + 1, Count(o, "[audio] p238_028_reload_part: Gun_Reload_Fwd"));
        // Held back, the slide keeps the hammer from being touched; forward, a tap lowers it.
        Assert.Equal(1, Count(o, "[audio] p238_028_back_trigger: GUN_COCK"));
        Assert.False(p238_back_trigger.p238_trigger);
    }

    [Fact]
    public void Magazine_InGives30_Or31WithARoundChambered_OutLeavesTheChamberedRound()
    {
        // The magazine goes in, out and in, then the gun is cocked (30/30 stays and is not printed
        // again), then out and in once more.
        var o = Game.Play("load sig556\nwait 0.1\nclick clip_full\nclick clip_full\nclick clip_full\nclick rel_button\nclick clip_full\nclick clip_full\n");
        NoError(o);
        // The magazine taken out after cocking leaves 1/30, and the next one put in makes 1 + 30 =
        // 31.
        Assert.Equal(new[] { "0/30", "30/30", "0/30", "30/30", "1/30", "31/30" }, Counter(o));
        // One clip_up for each of the three insertions, and one clip_out for each of the two
        // removals.
        Assert.Equal(3, Count(o, "[anim] clip_full: clip_up"));
        Assert.Equal(2, Count(o, "[audio] clip_full: clip_out"));
    }

    [Fact]
    public void Cocking_TheFirstPullChambersFree_LaterPullsThrowOutARound()
    {
        // A single pull of the cocking handle, then time for any effect to show: the count stays
        // at 30/30 and no round is thrown.
        var o = Game.Play("load sig556\nwait 0.1\nclick clip_full\nclick rel_button\nwait 1\n");
        Assert.Equal(new[] { "0/30", "30/30" }, Counter(o));
        Assert.DoesNotContain("[particles] Meci", o);

        // A second pull after the first throws out the chambered round: the count drops to 29/30
        // with one Meci particle and a falling-round sound.
        o = Game.Play("load sig556\nwait 0.1\nclick clip_full\nclick rel_button\nclick rel_button\nwait 1\n");
        Assert.Equal(new[] { "0/30", "30/30", "29/30" }, Counter(o));
        Assert.Equal(1, Count(o, "[particles] Meci"));
        Assert.Contains("[audio] rel_button: Bull_Fall", o);
    }

    [Fact]
    public void Trigger_ClicksLockedOnceForEachThingMissing_AndFiresWhenNothingIs()
    {
        // Press builds a fresh Sig run that ends in one trigger click, and Clicks counts the
        // Locked sounds that this click gives.
        string Press(string setup) => "load sig556\nwait 0.1\n" + setup + "click trigger\n";
        int Clicks(string setup) => Count(Game.Play(Press(setup)), "[audio] trigger: Locked");
        Assert.Equal(4, Clicks(""));                                            // not cocked, on safe, no magazine, no rounds
        Assert.Equal(2, Clicks("click clip_full\n"));                           // not cocked, on safe
        Assert.Equal(1, Clicks("click clip_full\nclick rel_button\n"));         // on safe
        Assert.Equal(3, Clicks("click lock\n"));                                // not cocked, no magazine, no rounds
        // With everything in place there is no Locked click, only one shot.
        var o = Game.Play(Press("click clip_full\nclick rel_button\nclick lock\n"));
        Assert.DoesNotContain("[audio] trigger: Locked", o);
        Assert.Equal(1, Count(o, "[audio] trigger: GunShot"));
    }

    [Fact]
    public void Xm8_SemiAndRoundFireOnceAPress_AutoAtItsRateWhileHeld()
    {
        // Hold clicks the selector steps times from locked, then holds the trigger twice for 0.5 s
        // with a 0.2 s gap.
        string Hold(int steps) => Xm8 + string.Concat(Enumerable.Repeat("click xm8_027_lock\n", steps)) + "press xm8_027_trigger\nwait 0.5\nrelease\nwait 0.2\npress xm8_027_trigger\nwait 0.5\nrelease\n";
        // Zero steps is locked: no shots. One step is semi: one shot for each press, so 2. Two
        // steps is auto: three in each hold, so 6. Three steps is back on semi: 2.
        int Shots(int steps) => Count(Game.Play(Hold(steps)), "[audio] xm8_027_trigger: GunShot");
        Assert.Equal(0, Shots(0));
        Assert.Equal(2, Shots(1));
        Assert.Equal(6, Shots(2));
        Assert.Equal(2, Shots(3));
    }

    [Fact]
    public void Ad_ComesWhenTheMagazineComesOutAfterTwoMagazinesOfShots_ThenTheCountStartsAgain()
    {
        // Five seconds of holding empties a full magazine, since the Sig fires four rounds in 0.45
        // s.
        const string Empty = "press trigger\nwait 5\nrelease\n";
        // Refill takes the empty magazine out, puts a full one in and cocks. The first pull
        // chambers for free, so the count is back at 30.
        const string Refill = "click clip_full\nclick clip_full\nclick rel_button\n";
        // Two emptied magazines make 60 shots, and the ad comes only when the second empty
        // magazine is pulled. It is the last Android call.
        var o = Game.Play(Sig + Empty + Refill + Empty + "click clip_full\n");
        Assert.Equal(1, Count(o, "[android] reklama_Home"));
        Assert.Equal(60, Count(o, "[audio] trigger: GunShot"));
        Assert.Equal("[android] reklama_Home", o.Last(l => l.StartsWith("[android]")));

        // A third magazine is emptied after the ad, and pulling it gives no second ad.
        o = Game.Play(Sig + Empty + Refill + Empty + "click clip_full\nclick clip_full\nclick rel_button\n" + Empty + "click clip_full\n");
        Assert.Equal(1, Count(o, "[android] reklama_Home"));
        // P holds the 30 shots of the third magazine alone, so the count has started again from
        // the ad.
        Assert.Equal(30, trigger_script_556.P);

        // The G36C's magazine counts the G36C's own shots, on automatic.
        o = Game.Play("load g36c\nwait 0.1\nclick clip_full\nclick rel_button\nclick lock\nwait 0.2\nclick lock\nwait 0.2\n" +
            Empty + Refill + Empty + "click clip_full\nclick clip_full\nclick clip_full\n");
        Assert.Equal(60, Count(o, "[audio] trigger: GunShot"));
        Assert.Equal(1, Count(o, "[android] reklama_Home"));
    }

    [Fact]
    public void TheViewTurnsOnCockingAndOnTheMagazine_AndSettles()
    {
        // Holding the cocking handle for 0.2 s must turn the view more than one degree.
        Game.Play("load sig556\nwait 0.1\npress rel_button\nwait 0.2\n");
        Assert.True(Tilt() > 1f);
        // After release, one second is enough for the tilt to return within 0.01 degrees of zero.
        Player.Execute("release");
        Player.Execute("wait 1");
        Assert.True(System.Math.Abs(Tilt()) < 0.01f);

        // A magazine click alone turns the view a smaller amount, over 0.3 degrees after 0.15 s.
        Game.Play("load sig556\nwait 0.1\nclick clip_full\nwait 0.15\n");
        Assert.True(Tilt() > 0.3f);
        Player.Execute("wait 1");
        Assert.True(System.Math.Abs(Tilt()) < 0.01f);
    }

    [Fact]
    public void UnlimitedAmmo_APaidExtra_KeepsTheCountWhileFiring()
    {
        // An empty script resets the statics and gives an empty PlayerPrefs file before the flag
        // is set.
        Game.Play("");
        main_init._unlimitAmmo = true;
        // Player.Play is called directly because Game.Restart would reset statics and so clear the
        // flag set just above. Four shots are fired, yet the counter never leaves 30/30.
        var o = Player.Play(Sig + "press trigger\nwait 0.45\nrelease\nclick rel_button\n").Split('\n');
        Assert.Equal(4, Count(o, "[audio] trigger: GunShot"));
        Assert.Equal(new[] { "0/30", "30/30" }, Counter(o));

        // The M203 fires from its closed tube with no Locked click.
        o = Player.Play("load m203\nwait 0.1\nclick trigger\nwait 2\n").Split('\n');
        // Taking every audio line checks that nothing else sounds, so there is no Locked click
        // before the launch.
        Assert.Equal(new[] { "[audio] trigger: Grenade_Launch", "[audio] trigger: Grenade_Explode" }, o.Lines("[audio]"));
    }
}
