/*
 * Plays the example scene through SceneTest's helpers and checks one rule per test by what the
 * screen shows: the game state, machine states and life bars, the names in Scene.Shown and the
 * printed sounds. Tests that need the game running call Play first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the example's scene.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void StartsOnTheIntroThenHelpThenPlay()
    {
        Assert.Equal(GameState.Intro, State);
        Assert.Equal(new[] { "DialogCanvas", "IntroDialog", "Text" }, Scene.Shown());
        Assert.False(Scene.Player1.active || Scene.Player2.active);
        Assert.Equal(0f, Scene.Controller.Timer);
        Wait(3.9f);
        // The crawl starts at y -8 and rises 0.5 a second, and PressA appears between 3.9 and 4
        // seconds.
        Assert.Equal(-8f + 0.5f * 3.95f, GameObject.Find("Text").transform.localPosition.y, 3);
        Assert.DoesNotContain("PressA", Scene.Shown());
        Wait(0.1f);
        Assert.Contains("PressA", Scene.Shown());

        Press("AJoyStick1");
        // Joystick 1's A opens the help, and joystick 2's A then starts the game and hides the
        // whole canvas.
        Assert.Equal(new[] { "DialogCanvas", "HelpDialog" }, Scene.Shown());
        Press("AJoyStick2");
        Assert.Equal(GameState.Game, State);
        Assert.Empty(Scene.Shown());
        Assert.True(Scene.Player1.active && Scene.Player2.active);
        Assert.Contains("sound: Music", Output);
    }

    [Fact]
    public void PlayersWalkByKeys()
    {
        Play();
        // The two keys are held one after the other, each for one second, so each player moves
        // alone.
        Hold(KeyCode.D, 1);
        Hold(KeyCode.UpArrow, 1);
        Assert.Equal(3f, Scene.Player1.transform.position.x, 3);
        Assert.Equal(1f, Scene.Player2.transform.position.y, 3);
    }

    [Fact]
    public void MachinesBreakInChainAndDecay()
    {
        Play();
        Assert.Equal(ReparableState.Broken, StateOf("Pump"));
        Assert.Equal(ReparableState.Breakable, StateOf("Valve"));
        Wait(10);
        // A life of 0.9 after 10 s is a drop of 0.01 a second. At that rate the Pump runs out at
        // 100 s, and 101 s adds one second.
        Assert.Equal(0.9f, Life("Pump"), 2);
        Wait(91);
        Assert.Equal(ReparableState.Destroyed, StateOf("Pump"));
        // Valve, which has no First, breaks only once Pump is destroyed.
        Assert.Equal(ReparableState.Broken, StateOf("Valve"));
    }

    [Fact]
    public void ReachingAMachineOpensItsChallenge()
    {
        Play();
        Scene.Player1.transform.position = new Vector3(4.5f, 0, 0);
        Frames(1);
        Assert.True(Machine("Pump").InRange.activeInHierarchy);
        Input.Hold(KeyCode.D);
        Press("AJoyStick1");
        Frames(1);
        Input.Release(KeyCode.D);
        // D was still held as the challenge opened, yet the animator's Speed is expected at 0.
        Assert.Equal(0f, Scene.Player1.animator.GetFloat("Speed"));
        Assert.Equal(new[] { "DialogCanvas", "PumpDialog" }, Scene.Shown().Take(2));
        // Past the first two names only the count is checked, because the prompt shown is picked
        // at random from four.
        Assert.Equal(3, Scene.Shown().Count());
        Assert.False(Scene.Player1.active);
        Assert.False(Machine("Pump").InRange.activeInHierarchy);
    }

    [Fact]
    public void ATwoPlayerMachineWaitsForTheOtherPlayer()
    {
        Play();
        Reach(Scene.Player1, "BoilerLeft", "AJoyStick1");
        // One player alone raises only Waiting, since the boiler's challenge needs both players.
        Assert.True(Machine("BoilerLeft").Waiting.activeInHierarchy);
        Assert.Empty(Scene.Shown());
        Reach(Scene.Player2, "BoilerRight", "AJoyStick2");
        Assert.Contains("BoilerDialog", Scene.Shown());
        Assert.False(Scene.Player1.active || Scene.Player2.active);
    }

    [Fact]
    public void RightPressesRepairAndBreakNext()
    {
        Play();
        Reach(Scene.Player1, "Pump", "AJoyStick1");
        Answer(3);
        Assert.Equal(ReparableState.Repaired, StateOf("Pump"));
        Assert.Equal(ReparableState.Broken, StateOf("Valve"));
        Assert.Empty(Scene.Shown());
        Assert.True(Scene.Player1.active);
        Assert.Contains("sound: QTESucces", Output);
        Assert.Contains("sound: RepairSucces", Output);
    }

    [Fact]
    public void AWrongOrLatePressFails()
    {
        Play();
        Reach(Scene.Player1, "Pump", "AJoyStick1");
        Press(Wrong());
        Assert.Empty(Scene.Shown());
        Assert.True(Scene.Player1.active);
        Frames(1);
        // Each failure leaves the life about 0.3 lower: 0.7 after the wrong press, then 0.4 after
        // the late one.
        Assert.Equal(0.7f, Life("Pump"), 2);
        Assert.Contains("sound: QTEFail", Output);
        Assert.Contains("sound: RepairFail", Output);

        Reach(Scene.Player1, "Pump", "AJoyStick1");
        Wait(1.9f);
        // PromptTime is 2 s, so the challenge is still open at 1.9 s and closed by 2.1 s.
        Assert.Contains("PumpDialog", Scene.Shown());
        Wait(0.2f);
        Assert.Empty(Scene.Shown());
        Frames(1);
        Assert.Equal(0.4f, Life("Pump"), 2);
    }

    [Fact]
    public void AllRepairedWinsAndABackToTheIntroResets()
    {
        Play();
        Reach(Scene.Player1, "Pump", "AJoyStick1");
        Answer(3);
        Reach(Scene.Player2, "Valve", "AJoyStick2");
        Answer(3);
        Reach(Scene.Player1, "BoilerLeft", "AJoyStick1");
        Reach(Scene.Player2, "BoilerRight", "AJoyStick2");
        // The shared boiler challenge is answered once for both players.
        Answer(3);
        Frames(1);
        Assert.Equal(GameState.Win, State);
        Assert.Equal(new[] { "DialogCanvas", "WinDialog" }, Scene.Shown());
        Assert.Contains("sound: Victory", Output);

        Press("AJoyStick1");
        Assert.Equal(GameState.Intro, State);
        // A on the win screen returns to the intro and resets every machine, the timer and the
        // crawl.
        Assert.All(Scene.Machines, m => Assert.Equal(ReparableState.Breakable, m.Reparable.State));
        Assert.Equal(0f, Scene.Controller.Timer);
        Assert.Equal(-8f, GameObject.Find("Text").transform.localPosition.y);
        Assert.Equal(new[] { "DialogCanvas", "IntroDialog", "Text" }, Scene.Shown());
    }

    [Fact]
    public void ALossComesOnceNoMachineIsLeftBroken()
    {
        Play();
        Wait(101);
        Assert.Equal(ReparableState.Destroyed, StateOf("BoilerLeft"));
        // Valve breaks only after Pump is destroyed, so at 101 s it still has life and the game
        // goes on. The loss comes only after another 100 s.
        Assert.Equal(GameState.Game, State);
        Wait(100);
        Assert.Equal(GameState.Loose, State);
        Assert.Contains("sound: Fail", Output);
        Press("AJoyStick2");
        // Joystick 2's A also leaves the loss screen.
        Assert.Equal(GameState.Intro, State);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Escape is checked without calling Play, so it quits from the intro.
        Input.Hold(KeyCode.Escape);
        Frames(1);
        Assert.True(Application.QuitRequested);
    }
}
