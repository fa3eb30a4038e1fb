using System;
using System.Globalization;
using System.Linq;

// The start: dotnet run --project host [-- --save FOLDER] [--no-ads]
// Reads the player's taps from standard input, one command a line, and prints what the screen shows.
var folder = Array.IndexOf(args, "--save") is int at && at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
Host.Start(folder, args.Contains("--no-ads"));
Print();
string line;
while ((line = Console.ReadLine()?.Trim()) != null && line != "quit")
{
    Console.WriteLine("> " + line);
    var words = line.Split(' ', 3);
    if (line == "tap")
    {
        Host.screen.Add("can tap: " + string.Join(", ", Host.Tappable()));
        Host.Frames(1);
    }
    else if (line == "pause")
        Host.Pause();
    else if (words[0] == "tap")
        Host.Tap(line.Substring(4));
    else if (words[0] == "type" && words.Length > 1)
        Host.Type(words[1], words.Length > 2 ? words[2] : "");
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        Host.Wait(seconds);
    else if (line != "")
        Host.screen.Add("commands: tap [NAME], type NAME TEXT, wait SECONDS, pause, quit");
    Print();
}
Host.Quit();
Console.WriteLine("quit: the game is saved");

static void Print()
{
    Host.Report();
    Host.screen.ForEach(Console.WriteLine);
    Host.screen.Clear();
}
