// The example host: loads a scene, then reads one command a line from standard input. Each input
// command applies to one frame, which then runs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
        // LoadScene calls loader without a check, so it must be set before the first scene loads.
        Engine.loader = Scenes.Build;
        Engine.LoadScene(args.Length > 0 ? args[0] : "main_menu");
        string line;
        // Reading stops at the end of input or once a frame has called Application.Quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line.Trim());
    }

    /// <summary>
    /// The invariant culture keeps a dot as the decimal point whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // A command with a missing or wrong argument is reported, and the host reads on.
    public static void Run(string line)
    {
        int frames;
        // For example, "click 10" has no second coordinate, so xy[1] throws
        // IndexOutOfRangeException, and "key Space" makes Enum.Parse throw ArgumentException
        // because KeyCode defines only Escape.
        try { frames = Command(line); }
        catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException or OverflowException)
        {
            Console.WriteLine("bad command: " + line);
            return;
        }
        // A quit during the run skips the remaining frames, and a zero or negative count runs
        // none.
        for (; frames > 0 && !Engine.quit; frames--) Engine.Frame();
    }

    // Sets the input for the command and returns how many frames then run.
    static int Command(string line)
    {
        // There are at most two parts, the command word and the rest, so "type hello world" keeps
        // "hello world" as one argument.
        var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return 0;
        var rest = parts.Length > 1 ? parts[1] : "";
        var xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "frames": return int.Parse(rest);
            case "click": Engine.Click(F(xy[0]), F(xy[1])); break;
            case "hold": Engine.Hold(F(xy[0]), F(xy[1])); break;
            case "drag": Engine.Drag(F(xy[0]), F(xy[1])); break;
            case "release": Engine.Release(); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(rest)); break;
            // A literal backslash-b becomes a backspace character, which TextField turns into
            // deleting the last character.
            case "type": Engine.Type(rest.Replace("\\b", "\b")); break;
            // Only x is set, and it holds until the next tilt, because Frame clears keys and typed
            // text but not acceleration.
            case "tilt": Input.acceleration = new Vector3(F(rest), 0, 0); break;
            case "contact": case "leave": case "trigger":
                var other = Engine.Find(rest);
                if (!Engine.Ball || !other) { Console.WriteLine("no ball or no " + rest); return 0; }
                if (parts[0] == "contact") Engine.Contact(Engine.Ball, other);
                else if (parts[0] == "leave") Engine.Leave(Engine.Ball, other);
                else Engine.Trigger(Engine.Ball, other);
                break;
            case "screen":
                // Prints what the last frame's repaint recorded, and no frame runs.
                Engine.drawn.ForEach(Console.WriteLine);
                return 0;
            case "where":
                var found = Engine.Find(rest);
                Console.WriteLine(found ? rest + " at " + found.transform.position + " angles " + found.transform.eulerAngles : "no " + rest);
                return 0;
            default:
                Console.WriteLine("unknown command: " + line);
                return 0;
        }
        // Each input command runs exactly one frame, which is where its queued input is read.
        return 1;
    }
}
