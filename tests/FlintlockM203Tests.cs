/*
 * Drives the flintlock and M203 scenes with scripts of load, press, pointer, click and wait
 * commands, then checks the tagged output lines for audio, particles, animation, counter text and
 * android calls. Each string constant is one user action followed by the wait it needs, so a test
 * is a chain of actions in the order a user would perform them. Run fails any script whose output
 * holds an error line before the test's own assertions run. Count tallies exact line matches for
 * sounds or animations that may repeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The flintlock and the M203 grenade launcher, by touch in their scenes.</summary>
public class FlintlockM203Tests
{
    /// <summary>
    /// Ball drags the clone onto cev and lets it settle for a second; dropping it anywhere else is
    /// covered by the test that drags it to screen coordinates.
    /// </summary>
    const string Flint = "load flintlock\nwait 0.1\n", Ball = "press bullet(Clone)\npointer cev\nrelease\nwait 1\n";
    /// <summary>
    /// Pull waits 1.2 s so the shot's sound, particles and recoil are logged before the next
    /// command.
    /// </summary>
    const string Ram = "click rod\nwait 1\n", Cock = "click backtrigger\nwait 0.3\n", Pull = "click trigger\nwait 1.2\n";
    const string M203 = "load m203\nwait 0.1\n", Tube = "click m203_reload\nwait 0.6\n", Fire = "click trigger\nwait 2\n";
    const string Grenade = "press granade(Clone)\npointer cev\nrelease\nwait 1\n";

    static string[] Run(string script)
    {
        var output = Game.Play(script);
        Assert.Empty(output.Lines("[error]"));
        return output;
    }

    static int Count(string[] output, string line) => output.Count(l => l == line);

    [Fact]
    public void Flintlock_BallInRammedAndCocked_Fires_ThenAllIsSpentAndANewBallIsLaidOut()
    {
        // The ball is shown at its start spot, then reported missing once it sits in the barrel,
        // then shown at the same spot after the shot lays out a new one. That gives two position
        // lines and one no-object line. The last trigger click finds the hammer down, no ball and
        // no ramming, so it gives three Locked sounds, one per missing condition.
        var o = Run(Flint + "show bullet(Clone)\n" + Ball + "show bullet(Clone)\n" + Ram + Cock + Pull + "show bullet(Clone)\nclick trigger\n");
        Assert.Equal(2, Count(o, "bullet(Clone): active=True position=(-2.83, -1.82, 0.00)"));
        Assert.Contains("[player] show bullet(Clone): no object bullet(Clone)", o);
        // The counter reads 0/1 on load, 1/1 with the ball in, and 0/1 again after the shot.
        Assert.Equal(new[] { "[text] txt_bullets_num: 0/1", "[text] txt_bullets_num: 1/1", "[text] txt_bullets_num: 0/1" }, o.Lines("[text] txt"));
        Assert.Equal(new[] { "[audio] bullet(Clone): Ball_In", "[audio] rod: Rod", "[audio] backtrigger: GUN_COCK", "[audio] trigger: GUN_FIRE",
            "[audio] trigger: Locked", "[audio] trigger: Locked", "[audio] trigger: Locked" }, o.Lines("[audio]"));
        Assert.Equal(new[] { "[particles] eff_pucaj", "[particles] eff_pucaj_2" }, o.Lines("[particles]"));
        Assert.Contains("[android] Vibrate", o);
        Assert.Equal(2, Count(o, "[anim] MasterParent: Flintlock_recoil"));
    }

    [Fact]
    public void Flintlock_BallDroppedOutsideTheBarrelGoesBack()
    {
        var o = Run(Flint + "press bullet(Clone)\npointer 100 100\nrelease\nshow bullet(Clone)\n" + Ram);
        Assert.Contains("bullet(Clone): active=True position=(-2.83, -1.82, 0.00)", o);
        Assert.Equal(new[] { "[audio] rod: Locked" }, o.Lines("[audio]"));
    }

    /// <summary>
    /// The expected count equals the number of conditions still missing when the trigger is pulled.
    /// With nothing done, hammer, ball and ramming are all missing, which gives 3.
    /// </summary>
    [Theory]
    [InlineData("", 3)]                          // hammer down, no ball, not rammed
    [InlineData(Cock, 2)]                        // no ball, not rammed
    [InlineData(Ball + Cock, 1)]                 // not rammed
    [InlineData(Ball + Ram, 1)]                  // hammer down
    [InlineData(Ball + Cock + "click rod\n", 2)] // rod still moving, not yet rammed
    public void Flintlock_EachMissingConditionClicksLockedAndNothingFires(string before, int locked)
    {
        var o = Run(Flint + before + Pull);
        Assert.Equal(locked, Count(o, "[audio] trigger: Locked"));
        Assert.DoesNotContain("[audio] trigger: GUN_FIRE", o);
    }

    [Fact]
    public void Flintlock_TheAdComesAfterEveryFourthShot()
    {
        // One full load, ram, cock and fire cycle; the fourth repetition is the shot that brings
        // the ad.
        string shot = Ball + Ram + Cock + Pull;
        var o = Run(Flint + shot + shot + shot + "show txt_bullets_num\n" + shot);
        Assert.Equal(4, Count(o, "[audio] trigger: GUN_FIRE"));
        Assert.Single(o.Lines("[android] reklama_Home"));
        // The ad line must come after the counter shown just before the fourth shot, so the first
        // three shots cannot have raised it.
        Assert.True(o.ToList().FindIndex(l => l.StartsWith("[android] reklama_Home")) > o.ToList().FindIndex(l => l.StartsWith("txt_bullets_num:")));
    }

    [Fact]
    public void M203_LoadedThroughTheOpenTube_FiresClosed_AndReopeningThrowsOutTheShell()
    {
        // The sequence opens the tube, loads a grenade with the shell visible, closes and fires,
        // and shows where the grenade landed. It then reopens the tube, at which point the shell
        // is hidden, loads again, closes and fires a second time.
        var o = Run(M203 + Tube + Grenade + "show ShellPart\n" + Tube + Fire + "show granade(Clone)\n" + Tube + "show ShellPart\n" + Grenade + Tube + Fire);
        Assert.Equal(2, bulletsNo.Bullets);
        Assert.Equal(new[] { "ShellPart: active=True visible=True position=(-2.00, 0.00, 0.00)",
            "granade(Clone): active=True visible=True position=(3.21, -2.64, 0.00)",
            "ShellPart: active=True visible=False position=(-2.00, 0.00, 0.00)" }, o.Where(l => !l.StartsWith("[")));
        // Splitting on spaces makes the third token the counter value.
        Assert.Equal(new[] { "0/1", "1/1", "0/1", "1/1", "0/1" }, o.Lines("[text] txt").Select(l => l.Split(' ')[2]));
        Assert.Equal("Tube_Open Grenade_In Tube_Close Grenade_Launch Grenade_Explode Tube_Open Grenade_In Tube_Close Grenade_Launch Grenade_Explode",
            string.Join(" ", o.Lines("[audio]").Select(l => l.Split(' ')[2])));
        Assert.Contains("[particles] eff_pucaj", o);
        Assert.Equal(4, Count(o, "[anim] MasterParent: M_203_recoil"));
    }

    [Fact]
    public void M203_TubeMustBeOpenToLoadAndClosedToFire()
    {
        // With the tube never opened, the dropped grenade and the trigger each give one Locked
        // sound.
        var closed = Run(M203 + Grenade + Fire);
        Assert.Equal(new[] { "[audio] granade(Clone): Locked", "[audio] trigger: Locked" }, closed.Lines("[audio]"));
        var elsewhere = Run(M203 + Tube + "press granade(Clone)\npointer 100 900\nrelease\nwait 1\n");
        Assert.Equal(new[] { "[audio] m203_reload: Tube_Open", "[audio] granade(Clone): Locked" }, elsewhere.Lines("[audio]"));
        var open = Run(M203 + Tube + Grenade + Fire);
        Assert.Equal("[audio] trigger: Locked", open.Lines("[audio]").Last());
        Assert.DoesNotContain("[audio] trigger: Grenade_Launch", open);
        // After the first shot the tube is not reopened, so the second grenade is refused: only
        // one Grenade_In and one launch.
        var notReopened = Run(M203 + Tube + Grenade + Tube + Fire + Grenade + Fire);
        Assert.Equal(1, Count(notReopened, "[audio] granade(Clone): Grenade_In"));
        Assert.Equal(1, Count(notReopened, "[audio] trigger: Grenade_Launch"));
    }

    [Theory]
    [InlineData("-50", 10f)]
    [InlineData("50 -1", 3f)]   // down to the bound, 2, and out again from it
    public void M203_TheWheelZoomsWithinItsBounds(string scrolls, float zoom)
    {
        // Each value is one wheel tick, then a zero reading and a three-second wait for the zoom
        // to settle. A tick of -50 ends at the upper bound of 10. A tick of 50 stops at 2, and the
        // following -1 moves the zoom back out to 3.
        Run(M203 + string.Concat(scrolls.Split(' ').Select(s => $"axis Mouse ScrollWheel {s}\naxis Mouse ScrollWheel 0\nwait 3\n")));
        Assert.Equal(zoom, Camera.main.orthographicSize);
    }

    [Theory]
    [InlineData("1900 540", "cock", 3.7f)]             // right unfolds
    [InlineData("1900 540\n{0}1900 540", "cock", 3.7f)] // right again: nothing more
    [InlineData("1200 540", "", 5f)]                  // left on a folded stock: nothing
    [InlineData("1900 540\n{0}1200 540", "cock cock", 5f)] // right then left folds
    [InlineData("1608 1000", "Locked", 5f)]           // vertical: one Locked
    public void M203_StockSwipeDirections(string points, string sounds, float zoom)
    {
        // One swipe is a press on Drska_Levo followed by a pointer move to the given point.
        string swipe = "wait 1\npress Drska_Levo\npointer ";
        // Wherever a points string holds {0}, it becomes a release and a second swipe; the final
        // release closes the last swipe.
        var o = Run(M203 + swipe + string.Format(points, "release\n" + swipe) + "\nrelease\nwait 1\n");
        // The third space-separated token of each audio line is the sound name, and the names are
        // joined in order.
        Assert.Equal(sounds, string.Join(" ", o.Lines("[audio]").Select(l => l.Split(' ')[2])));
        Assert.Equal(zoom, Camera.main.orthographicSize);
    }
}
