// The start: builds the dungeon scene (scene 0) from the game's classes, runs the
// engine stand-in's frame loop with keys read from standard input, and prints a text view.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public const int EmptyLineFrames = 60;
    static bool keysUp;

    public static int Main(string[] args)
    {
        int seed = Environment.TickCount;
        string prefs = "kaz-prefs.txt";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else if (args[i] == "--prefs") prefs = args[++i];
        }
        PlayerPrefs.UseFile(prefs);
        SceneBuilder.Start(seed);
        View view = new View();
        Console.WriteLine(view.Render());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine("> " + line);
            Console.WriteLine(view.Render());
        }
        return 0;
    }

    // One input line: keys, buttons (name) and axes (name=value) held together for N frames, then released for one at the next line's start,
    // a mouse command: "mouse X Y" (world coordinates), "press B", "release B", "click B", "scroll D",
    // or "skill NAME", which levels a skill as the Inspector's PlayerSkills.skillToAdd does.
    public static void Play(string line)
    {
        if (keysUp) EngineLoop.Run(1); // the last line's keys go up, so that this line's keys are new presses
        keysUp = false;
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            EngineLoop.Run(EmptyLineFrames);
            return;
        }
        switch (words[0])
        {
            case "mouse":
                Vector3 world = new Vector3(Float(words[1]), Float(words[2]), 0);
                Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));
                EngineLoop.Run(words.Length > 3 ? int.Parse(words[3]) : 1);
                return;
            case "press":
            case "release":
                Input.SetMouseButton(int.Parse(words[1]), words[0] == "press");
                EngineLoop.Run(1);
                return;
            case "click":
                Input.SetMouseButton(int.Parse(words[1]), true);
                EngineLoop.Run(1);
                Input.SetMouseButton(int.Parse(words[1]), false);
                EngineLoop.Run(1);
                return;
            case "scroll":
                Input.SetScrollDelta(new Vector2(0, Float(words[1])));
                EngineLoop.Run(1);
                return;
            case "skill": // the Inspector's debug field: PlayerSkills levels skillToAdd in its next Update
                GameObject.Find("orange").GetComponent<PlayerSkills>().skillToAdd = Enum.Parse<PlayerSkills.Skill>(words[1]);
                EngineLoop.Run(1);
                return;
        }
        int frames = 1;
        foreach (string word in words) Hold(word, true, ref frames);
        EngineLoop.Run(frames);
        foreach (string word in words) Hold(word, false, ref frames);
        keysUp = true;
    }

    static void Hold(string word, bool held, ref int frames)
    {
        if (int.TryParse(word, out int n)) frames = n;
        else if (word.Contains('=')) Input.SetAxis(word.Split('=')[0], held ? Float(word.Split('=')[1]) : 0);
        else if (Enum.TryParse(word, out KeyCode key)) Input.SetKey(key, held);
        else Input.SetButton(word, held);
    }

    static float Float(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
