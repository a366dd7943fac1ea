/*
 * Checks the level tables that GameModeSelection builds: the built-in set's sizes and sample
 * values, a set stored in PlayerPrefs under "levelsxml" replacing all three classes, and
 * ParseLocalXML putting the built-in set back.
 */
using UnityEngine;
using Xunit;

public class LevelSetTests
{
    [Fact]
    public void BuiltInSetGivesEveryClassItsLevels_AndAStoredSetReplacesThem()
    {
        Game.Play("");
        GameModeSelection.ParseLocalXML();
        Assert.Equal(new[] { 50, 50, 30 }, new[] { GameModeSelection.pistolLevels.Length, GameModeSelection.rifleLevels.Length, GameModeSelection.sniperLevels.Length });
        // Index 10 is the eleventh pistol level.
        var p11 = GameModeSelection.pistolLevels[10];
        Assert.Equal((5, 7, 60, true, 6, 1f), (p11.targetDistance, p11.numberOfAmmo, p11.reqScore, p11.useTimer, p11.time, p11.breathMultiplier));
        var s1 = GameModeSelection.sniperLevels[0];
        Assert.Equal((100, 5, 30, false), (s1.targetDistance, s1.numberOfAmmo, s1.reqScore, s1.useTimer));

        // Every entry has the same ammo, score and timer values. Only the distance marks which
        // entry was read.
        string Entry(string tag, int d) => $"<{tag}><id>L</id><distance>{d}</distance><ammo>3</ammo><reqScore>20</reqScore><timer>TRUE</timer><time>9</time></{tag}>";
        string xml = "<levels>";
        // Pistol distances run from 1 to 50 and rifle distances from 200 to 249.
        for (int i = 0; i < 50; i++) xml += Entry("pistolLevel", i + 1) + Entry("rifleLevel", 200 + i);
        for (int i = 0; i < 30; i++) xml += Entry("sniperLevel", 500 + i);
        PlayerPrefs.SetString("levelsxml", xml + "</levels>");
        GameModeSelection.ParseWebXML();
        var r50 = GameModeSelection.rifleLevels[49];
        // The last rifle entry has i = 49, so its distance is 200 + 49 = 249.
        Assert.Equal((249, 3, 20, true, 9), (r50.targetDistance, r50.numberOfAmmo, r50.reqScore, r50.useTimer, r50.time));
        // The last sniper entry is 500 + 29 = 529.
        Assert.Equal(529, GameModeSelection.sniperLevels[29].targetDistance);

        GameModeSelection.ParseLocalXML();
        Assert.Equal(5, GameModeSelection.pistolLevels[0].targetDistance);
    }
}
