using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene, runs frames of 0.05 s and plays it from the commands read one
/// a line, printing the screen after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
    private const float FrameSeconds = 0.05f;
    private const string Usage = "commands: wait S | press BUTTON | hold KEY S | axis NAME V";

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        GameScene scene = new GameScene();
        bool running = Run(1);
        string line;
        while (running)
        {
            Print(scene);
            do
            {
                line = Console.ReadLine();
                if (line == null)
                {
                    return;
                }
            }
            while (!TryCommand(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), out running));
        }

        Console.WriteLine("quit");
    }

    /// <summary>
    /// False for a blank line, a comment or a command that is not understood, which runs nothing.
    /// </summary>
    private static bool TryCommand(string[] words, out bool running)
    {
        running = true;
        if (words.Length == 0 || words[0].StartsWith('#'))
        {
            return false;
        }

        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
        {
            running = Run(Frames(seconds));
        }
        else if (words.Length == 2 && words[0] == "press")
        {
            Input.Press(words[1]);
            running = Run(1);
        }
        else if (words.Length == 3 && words[0] == "hold" && Enum.TryParse(words[1], out KeyCode key) && float.TryParse(words[2], out seconds))
        {
            Input.Hold(key);
            running = Run(Frames(seconds));
            Input.Release(key);
        }
        else if (words.Length == 3 && words[0] == "axis" && float.TryParse(words[2], out float value))
        {
            Input.SetAxis(words[1], value);
            running = Run(1);
        }
        else
        {
            Console.WriteLine(Usage);
            return false;
        }

        return true;
    }

    private static int Frames(float seconds)
    {
        return (int)Math.Round(seconds / FrameSeconds);
    }

    /// <summary>
    /// Runs frames until the game quits; false if it did.
    /// </summary>
    private static bool Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.RunFrame(FrameSeconds);
            if (Application.QuitRequested)
            {
                return false;
            }
        }

        return true;
    }

    private static void Print(GameScene scene)
    {
        Console.WriteLine($"state {scene.Controller.State} timer {scene.Controller.Timer:F2}");
        Console.WriteLine($"Player1 {Position(scene.Player1)} Player2 {Position(scene.Player2)}");
        foreach (Machine machine in scene.Machines)
        {
            string markers = (machine.InRange.activeInHierarchy ? " InRange" : "") + (machine.Waiting.activeInHierarchy ? " Waiting" : "");
            Console.WriteLine($"{machine.Name} {machine.Reparable.State} life {machine.LifeBar.transform.localScale.x:F2}{markers}");
        }
        Console.WriteLine(string.Join(" ", new[] { "shown:" }.Concat(scene.Shown())));
        Console.WriteLine();
    }

    private static string Position(Dorel player)
    {
        return $"({player.transform.position.x:F2}, {player.transform.position.y:F2})";
    }
}
