// The start: builds the example level under the engine stand-in and plays the moves given on the
// command line, printing what happens. Moves: right:SECONDS, left:SECONDS (hold an arrow key),
// jump, wait:SECONDS, click:TEXT (click the GUI button of that text); --next NAME sets the level
// that follows (none: the credits show).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// The last GUI text that was printed; Run prints a status line when this changes, and
    /// otherwise every 25 frames, which is each half second.
    /// </summary>
    static string shown = "";
    static string loadedLevel;

    static void Main(string[] args)
    {
        var moves = args.ToList();
        int option = moves.IndexOf("--next");
        string nextLevel = option >= 0 && option + 1 < moves.Count ? moves[option + 1] : "";
        // A trailing --next with no name removes just the flag. For args "jump --next", option is
        // 1 and Math.Min(2, 1) removes one item, leaving nextLevel empty.
        if (option >= 0) moves.RemoveRange(option, Math.Min(2, moves.Count - option));
        Engine.Reset();
        // The handler is added after Engine.Reset, because Reset clears the event's handlers.
        Application.levelRequested += name => loadedLevel = name;
        Level.Example(nextLevel);
        foreach (string move in moves)
        {
            if (loadedLevel != null) break;
            Play(move);
        }
        if (loadedLevel != null) Console.WriteLine("level load asked for: " + loadedLevel);
    }

    static void Play(string move)
    {
        string[] parts = move.Split(':', 2);
        // A missing or unparsable number gives 0.1 s. The split limit of 2 keeps any further
        // colons in a click's text.
        float seconds = parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 0.1f;
        Console.WriteLine("> " + move);
        switch (parts[0])
        {
            case "right": Hold(KeyCode.RightArrow, seconds); break;
            case "left": Hold(KeyCode.LeftArrow, seconds); break;
            case "jump": Hold(KeyCode.Space, 0.1f); break;
            case "wait": Run(seconds); break;
            case "click":
                GUI.Click(parts.Length > 1 ? parts[1] : "");
                Run(0.1f);
                break;
            default: Console.WriteLine("unknown move: " + move); break;
        }
    }

    static void Hold(KeyCode key, float seconds)
    {
        Input.Press(key);
        Run(seconds);
        Input.Release(key);
    }

    static void Run(float seconds)
    {
        // The frame count is seconds / 0.02, rounded, so wait:1.5 runs 75 Steps. The loop stops
        // early once a level load has cleared the scene, after which the player object is gone.
        for (int n = (int)Math.Round(seconds / Engine.FrameTime); n > 0 && loadedLevel == null; n--)
        {
            Engine.Step();
            if (loadedLevel != null) break;
            string now = string.Join(" | ", GUI.Shown);
            // Time.time is the frame count times 0.02, so an unchanged GUI is printed only on
            // every 25th frame.
            if (now == shown && Math.Round(Time.time / Engine.FrameTime) % 25 != 0) continue;
            shown = now;
            GameObject player = GameObject.Find("player");
            var follow = (PlayerCamera)Camera.main.GetComponent("PlayerCamera");
            Console.WriteLine("t=" + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " hero=" + player.transform.position + " bolts=" + follow.getNuts() + " gui=[" + now + "]");
        }
    }
}
