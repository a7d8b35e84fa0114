/*
 * Reads commands from standard input, one per line, and plays them on a Game started with the free
 * flag and a prefs file under local application data, printing changed labels as it goes. The
 * first word picks the command and the rest of the line is its argument. Quit, end of input or a
 * quit request from Host stops the loop, and each refused line is echoed after "? ".
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // "--free" counts wherever it appears among the arguments.
        bool free = Array.IndexOf(args, "--free") >= 0;
        string prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JonesOnFire", "PlayerPrefs.txt");
        Console.WriteLine("Jones On Fire" + (free ? " (free version)" : string.Empty) + ". Progress is kept in " + prefsFile);

        Game game = Game.Start(free, prefsFile);
        game.PrintLabels = true;

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // rest is the line after the first word with its inner spaces kept, so "tap restore
            // purchases" taps "restore purchases".
            string rest = line.Trim().Substring(words[0].Length).Trim();
            if (words[0] == "quit")
            {
                break;
            }
            if (!Run(game, words, rest))
            {
                Console.WriteLine("? " + line.Trim());
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns false for an unknown command, bad arguments or a Game call that finds nothing; the
    /// first switch works anywhere, the second only in a zone.
    /// </summary>
    static bool Run(Game game, string[] words, string rest)
    {
        float seconds;
        int count;
        switch (words[0])
        {
            case "tap":
                return rest.Length > 0 && game.Tap(rest);
            case "set":
                // The last word is the value and everything before it is the name: "set Music
                // Volume 0.5" sets "Music Volume" to 0.5.
                return words.Length >= 3 && game.Set(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), words[words.Length - 1]);
            case "menu":
                game.Menu();
                return true;
            case "wait":
                if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return false;
                }
                game.Wait(seconds);
                return true;
            case "pause":
            case "resume":
                game.SetPaused(words[0] == "pause");
                return true;
        }

        // Zone-only commands given outside a zone are reported as not understood.
        if (!game.InZone)
        {
            return false;
        }
        switch (words[0])
        {
            case "kitty":
                count = 1;
                // With no number one kitty is spawned; "kitty 3" spawns three, and "kitty x" or
                // extra words are refused.
                if (words.Length > 2 || (words.Length == 2 && !int.TryParse(words[1], out count)))
                {
                    return false;
                }
                game.Kitties(count);
                return true;
            case "golden":
                game.GoldenKitty();
                return true;
            case "arrive":
                game.Arrive();
                return true;
            case "lives":
                int fromLives;
                int toLives;
                if (words.Length != 3 || !int.TryParse(words[1], out fromLives) || !int.TryParse(words[2], out toLives))
                {
                    return false;
                }
                game.Lives(fromLives, toLives);
                return true;
            case "continue":
                game.OpenContinueScreen();
                return true;
        }
        return false;
    }
}
