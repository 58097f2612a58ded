using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene, input and console are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh and runs its first frame; sounds are read from what the
/// stand-in's speaker prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly GameScene Scene;
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _console = Console.Out;

    protected SceneTest()
    {
        Host.Clear();
        Console.SetOut(_output);
        Scene = new GameScene();
        Frames(1);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    protected string Output => _output.ToString();

    protected GameState State => Scene.Controller.State;

    protected void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame(0.05f);
        }
    }

    protected void Wait(float seconds)
    {
        Frames((int)Math.Round(seconds / 0.05f));
    }

    protected void Hold(KeyCode key, float seconds)
    {
        Input.Hold(key);
        Wait(seconds);
        Input.Release(key);
    }

    protected void Press(string button)
    {
        Input.Press(button);
        Frames(1);
    }

    /// <summary>
    /// Through the intro and help into the game.
    /// </summary>
    protected void Play()
    {
        Press("AJoyStick1");
        Press("AJoyStick2");
    }

    protected Machine Machine(string name)
    {
        return Scene.Machines.First(m => m.Name == name);
    }

    protected ReparableState StateOf(string machine)
    {
        return Machine(machine).Reparable.State;
    }

    protected float Life(string machine)
    {
        return Machine(machine).LifeBar.transform.localScale.x;
    }

    /// <summary>
    /// Puts the player on the machine for a frame, then presses the button.
    /// </summary>
    protected void Reach(Dorel player, string machine, string button)
    {
        player.transform.position = Machine(machine).Reparable.transform.position;
        Frames(1);
        Press(button);
    }

    protected string Prompt()
    {
        return Scene.Shown().Last();
    }

    protected void Answer(int hits)
    {
        for (int i = 0; i < hits; i++)
        {
            Press(Prompt());
        }
    }

    /// <summary>
    /// Another of the player's four buttons than the one prompted.
    /// </summary>
    protected string Wrong()
    {
        string prompt = Prompt();
        return GameScene.Buttons(prompt.Substring(prompt.Length - 1)).First(b => b != prompt);
    }
}
