/*
 * Runs the start of the game through to the range scene. With no level server it uses the built-in
 * levels. With a local HTTP server standing in for the download, it fetches the level set, stores
 * it in PlayerPrefs and shows its distances, and it falls back to the built-in set when the
 * request fails.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Picks a game mode, level scale and weapon, so that the range shows level distances such as
    /// Level2Distance.
    /// </summary>
    const string Levels = "call LevelManager SelectGameMode 0\ncall LevelManager GetGunLevelScale 1\ncall LevelManager SelectWeapon 0\n";

    [Fact]
    public void TheStartMovesFromLoadingToTheRange_WithTheBuiltInLevels()
    {
        var output = Game.Play(Levels);
        // Without WWW_HOST the stub reports no network, so the internal set is parsed before the
        // range opens.
        Assert.Equal(new[] { "[scene] loading", "[log] PARSING INTERNAL XML", "[scene] range" }, output.Take(3));
        Assert.Contains("[text] Level2Distance: 10m", output);
        Assert.Empty(output.Lines("[error]"));
    }

    [Fact]
    public void ADownloadedLevelSetIsStoredAndUsed_AFailedOneFallsBackToTheBuiltInSet()
    {
        string Entry(string tag, int d) => $"<{tag}><id>L</id><distance>{d}</distance><ammo>4</ammo><reqScore>30</reqScore><timer>false</timer><time>0</time></{tag}>";
        // Pistol distances start at 7, so level two reads 8m, not the built-in 10m. The set has 50
        // pistol, 50 rifle and 30 sniper entries, like the built-in one.
        string xml = "<levels>" + string.Concat(Enumerable.Range(0, 50).Select(i => Entry("pistolLevel", 7 + i) + Entry("rifleLevel", 300)))
                     + string.Concat(Enumerable.Range(0, 30).Select(i => Entry("sniperLevel", 900))) + "</levels>";
        using var server = new HttpListener();
        // A random port in 20000 to 40000 is used for the listener.
        int port = new Random().Next(20000, 40000);
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        string served = null;
        // The server answers the expected path with the XML while xml is not null. It gives 404 to
        // every other path, or to any path once xml is null, and records the last path it was
        // asked for.
        _ = Task.Run(async () =>
        {
            while (server.IsListening)
            {
                var c = await server.GetContextAsync();
                served = c.Request.Url.AbsolutePath;
                bool known = served == "/18/items/LevelInfo50LVLS/LevelInfo50LVLS.xml" && xml != null;
                c.Response.StatusCode = known ? 200 : 404;
                var body = Encoding.UTF8.GetBytes(known ? xml : "");
                c.Response.OutputStream.Write(body);
                c.Response.Close();
            }
        });
        // The WWW stub sends the game's request to this host, keeping only the URL's path and
        // query.
        Environment.SetEnvironmentVariable("WWW_HOST", $"http://127.0.0.1:{port}");
        try
        {
            // The "prefs" command prints the stored PlayerPrefs lines, where the downloaded set
            // must appear as a string under levelsxml.
            var output = Game.Play(Levels + "prefs\n");
            Assert.Equal("/18/items/LevelInfo50LVLS/LevelInfo50LVLS.xml", served);
            Assert.Contains("[log] PARSING WEB XML", output);
            Assert.Contains("[text] Level2Distance: 8m", output);
            Assert.Contains(output, l => l.StartsWith("string levelsxml <levels>"));

            // With xml null the server answers 404. Game.Play starts on a new, empty PlayerPrefs
            // file, so nothing stored by the first run can be used.
            xml = null;
            output = Game.Play(Levels);
            Assert.Equal(2, output.Lines("[log] PARSING INTERNAL XML").Length);
            Assert.Contains("[text] Level2Distance: 10m", output);
            Assert.Contains("[scene] range", output);
        }
        finally { Environment.SetEnvironmentVariable("WWW_HOST", null); server.Stop(); }
    }
}
