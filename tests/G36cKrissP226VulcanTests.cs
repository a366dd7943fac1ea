/*
 * Plays the G36C, KRISS, P226 and Vulcan scenes through Game.Play scripts of clicks, presses and
 * sends, and reads back sound names, counter values, particles and animations from the output.
 * Texts keeps only the value after the counter's label, and Count tallies exact lines. Every test
 * ends by requiring that no error line was logged.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The G36C, KRISS, P226 and Vulcan scenes handled by touch.</summary>
public class G36cKrissP226VulcanTests
{
    /// <summary>
    /// Every setup step is followed by a trigger pull, so each pull reports what is still missing
    /// at that point.
    /// </summary>
    const string Pull = "wait 0.2\nclick trigger\n";

    static string[] Texts(string[] output) => output.Lines("[text] txt_bullets_num: ").Select(l => l.Split(": ")[1]).ToArray();

    static int Count(string[] output, string line) => output.Count(l => l == line);

    [Fact]
    public void G36c_MagazineCockingAndTrigger_LockedOnceForEachThingMissing()
    {
        // Pulls come before the magazine, after it, after the charging handle and after the
        // selector. Then the handle is worked and the magazine is clicked again.
        var output = Game.Play("load g36c\n" + Pull + "click clip_full\n" + Pull + "click rel_button\n" + Pull +
            "click lock\n" + Pull + "click rel_button\nclick clip_full\nwait 1.5\n");

        // Only these names are kept, so other sounds the scene plays cannot shift the expected
        // order.
        string[] heard = { "Locked", "clip_in", "Gun_Reload_Back", "cock", "GunShot" };
        var sounds = output.Lines("[audio] ").Select(l => l.Split(": ")[1]).Where(heard.Contains);
        Assert.Equal(new[] { "Locked", "Locked", "Locked", "Locked", "clip_in", "Locked", "Locked",
            "Gun_Reload_Back", "Locked", "cock", "GunShot", "Gun_Reload_Back" }, sounds);
        // The counter goes from empty to a full magazine, drops by one as a round is chambered,
        // drops by one more with the shot, and reads 1/30 after the magazine is clicked out.
        Assert.Equal(new[] { "0/30", "30/30", "29/30", "28/30", "1/30" }, Texts(output));
        // The single shot must produce each of these effects exactly once.
        foreach (var shot in new[] { "[particles] eff_pucaj", "[particles] Smoke", "[particles] SmokeC", "[android] Vibrate",
            "[particles] Caure", "[audio] trigger: Shells_falls", "[particles] Meci", "[anim] clip_full: clip_down" })
            Assert.Equal(1, Count(output, shot));
        Assert.Equal(2, Count(output, "[anim] MasterParent: HK_G36C_recoil"));
        Assert.Empty(output.Lines("[error]"));
    }

    [Fact]
    public void G36c_SelectorStepsLockedSemiAutoRound_AutoAloneFiresWhileHeld_SmokeFAfterALongBurst()
    {
        // Each Hold moves the selector one step, then holds the trigger for five seconds before
        // letting go.
        const string Hold = "click lock\nwait 0.2\npress trigger\nwait 5\nrelease\n";
        var output = Game.Play("load g36c\nclick clip_full\nclick rel_button\n" + Hold + Hold +
            "click clip_full\nclick clip_full\nclick rel_button\n" + Hold + Hold);

        // A new bucket starts at each selector animation, and GunShot lines count into the latest
        // bucket. A selector step always comes before any shot, so shots[^1] exists when it is
        // used.
        var shots = new List<int>();   // shots fired after each selector step
        foreach (var l in output)
            if (l.StartsWith("[anim] lock: ")) shots.Add(0);
            else if (l == "[audio] trigger: GunShot") shots[^1]++;
        // Over a five-second hold, semi fires once, auto fires the remaining 29 rounds, round
        // fires once, and locked fires nothing.
        Assert.Equal(new[] { 1, 29, 1, 0 }, shots);
        Assert.Equal(new[] { "locked_semi", "semi_auto", "auto_round", "round_locked" }, output.Lines("[anim] lock: ").Select(l => l.Split(": ")[1]));
        Assert.Equal(4, Count(output, "[audio] lock: cock"));
        Assert.Equal(1, Count(output, "[particles] SmokeF"));
        // The last three counter values come from the reload that takes the magazine out, puts it
        // back and chambers a round.
        Assert.Equal(new[] { "0/30", "30/30", "29/30" }, Texts(output).TakeLast(3));
        // The single Locked comes from the hold on the locked step.
        Assert.Equal(1, Count(output, "[audio] trigger: Locked"));
        Assert.Empty(output.Lines("[error]"));
    }

    [Fact]
    public void Kriss_SafetyToggles_HandleChambersFirstThenThrowsOutARound()
    {
        // The safety is toggled on and off, and the handle is pulled once while empty. The counter
        // is then set to 15 and the handle is pulled twice more.
        var output = Game.Play("load kriss\nclick lock\nclick lock\nclick rel_button\nsend gui_bullets set_bulets 15\n" +
            "click rel_button\nclick rel_button\nwait 1\n");

        // Lines starting with '[' that mention the lock give its animations and sounds in order.
        Assert.Equal(new[] { "[anim] lock: locked_semi", "[audio] lock: cock", "[anim] lock: semi_locked", "[audio] lock: cock" }, output.Lines("[").Where(l => l.Contains(" lock: ")));
        // Three handle pulls give three back-and-forward pairs, but only one round is thrown out.
        Assert.Equal(new[] { "0/15", "15/15", "14/15" }, Texts(output));
        Assert.Equal(3, Count(output, "[audio] rel_button: Gun_Reload_Back"));
        Assert.Equal(3, Count(output, "[audio] rel_button: Gun_Reload_Fwd"));
        Assert.Equal(1, Count(output, "[particles] Meci"));
        Assert.Equal(1, Count(output, "[audio] rel_button: Bull_Fall"));
        Assert.Empty(output.Lines("[error]"));
    }

    [Fact]
    public void P226_SafetyToggles_SlideCocksTheHammer_ChambersWithARoundThenThrowsOneOut()
    {
        // The order mirrors the KRISS test: the safety goes on and off, the slide is worked empty,
        // the counter is set to 12, and the slide is worked twice more.
        var output = Game.Play("load p226\nclick p226_lock\nclick p226_lock\nclick p226_reload_part\n" +
            "send p226_gui_bullets set_bulets_p226 12\nclick p226_reload_part\nclick p226_reload_part\nwait 1\n");

        Assert.Equal(2, Count(output, "[anim] p226_lock: p226_locked_on"));
        Assert.Equal(2, Count(output, "[audio] p226_lock: Lock"));
        // The slide's first pull is the only thing that moves the hammer here.
        Assert.Equal(new[] { "[anim] p226_back_trigger: p226_back_trigger_back" }, output.Lines("[").Where(l => l.Contains("p226_back_trigger")));
        Assert.Equal(new[] { "0/12", "12/12", "11/12" }, Texts(output));
        Assert.Equal(1, Count(output, "[particles] Meci"));
        Assert.Equal(1, Count(output, "[audio] p226_reload_part: Bullets_falls"));
        Assert.Empty(output.Lines("[error]"));
    }

    [Fact]
    public void P226_HammerCannotMoveWhileTheSlideIsHeldBack()
    {
        // The send is a second finger on the hammer while the first holds the slide back.
        var output = Game.Play("load p226\nclick p226_back_trigger\nclick p226_back_trigger\npress p226_reload_part\n" +
            "send p226_back_trigger OnMouseDown\nrelease\nclick p226_back_trigger\n");

        const string Hammer = "[anim] p226_back_trigger: p226_back_trigger_back", Cock = "[audio] p226_back_trigger: GUN_COCK";
        // The sent hammer press falls between the slide's Gun_Reload_Back and its release and adds
        // no lines of its own. Only the final click on the hammer produces the closing animation
        // and cock pair.
        Assert.Equal(new[] { Hammer, Cock, Hammer, Cock, "[anim] p226_reload_part: p226_reload_part_back",
            "[audio] p226_reload_part: Gun_Reload_Back", Hammer, "[anim] p226_reload_part: p226_reload_part_back",
            "[audio] p226_reload_part: Gun_Reload_Fwd", Hammer, Cock }, output.Lines("[").Where(l => l.Contains(" p226_")));
        Assert.Empty(output.Lines("[error]"));
    }

    [Fact]
    public void Vulcan_CounterShowsNOf100_SetAndDecreasedThroughItsOwnMethods()
    {
        // The counter is set to 100, decreased once, and set to 0; the decrease at zero adds no
        // new counter line.
        var output = Game.Play("load vulcan\nwait 0.1\nsend gui_bullets set_bulets 100\nsend gui_bullets dec_bulets\n" +
            "send gui_bullets set_bulets 0\nsend gui_bullets dec_bulets\n");

        Assert.Equal(new[] { "0/100", "100/100", "99/100", "0/100" }, Texts(output));
        Assert.Empty(output.Lines("[error]"));
    }
}
