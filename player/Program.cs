// The player: the console program that does the Unity player's part on a phone. It registers the
// game's scenes (built in code, see Scenes/), starts in scene 0, runs the frame loop and turns the
// typed commands, from FILE or standard input, into touches, keys and button presses.
using System;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
        {
            Player.Start();
            Player.Run(input);
        }
        return 0;
    }
}
