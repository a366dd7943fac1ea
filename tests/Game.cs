using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the player as a user would: a short script in, the printed lines out. The engine and the
/// game's statics are one world, so each run starts them afresh, with empty PlayerPrefs (or the
/// given "type key value" lines) kept in a file of its own.
/// </summary>
static class Game
{
    static readonly (FieldInfo field, object value)[] initial = typeof(LevelManagerScript).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    static string file;

    public static string[] Play(string script, params string[] prefs)
    {
        if (file != null) File.Delete(file);
        file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs.Select(p => string.Join("\t", p.Split(' ', 3))));
        Environment.SetEnvironmentVariable("PLAYERPREFS", file);
        return Restart(script);
    }

    /// <summary>Starts the program again on the PlayerPrefs file that the last run left.</summary>
    public static string[] Restart(string script)
    {
        foreach (var (field, value) in initial) field.SetValue(null, value);
        return Player.Play(script).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
    }

    /// <summary>Runs more commands in the world the last Play left, and returns what they printed.</summary>
    public static string[] Then(string script)
    {
        var previous = Engine.Out;
        var output = new StringWriter();
        Engine.Out = output;
        try { Player.Run(new StringReader(script)); }
        finally { Engine.Out = previous; }
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
    }

    /// <summary>The lines that start with prefix, in order.</summary>
    public static string[] Lines(this string[] output, string prefix) => output.Where(l => l.StartsWith(prefix)).ToArray();
}
