/*
 * Tests the game's rules through SceneTest's helpers. Each test starts from a freshly loaded
 * scene, usually enters play, then drives input frame by frame. It checks positions, animator
 * values, shown dialogs and machine states.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: movement, readiness and the challenge's branches.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void MovementKeepsTheDeadCentreTheAxisSignsAndTheFacing()
    {
        // Input held before Play is expected to leave the player in place.
        Hold(KeyCode.D, 0.5f);
        Assert.Equal(0f, Scene.Player1.transform.position.x);

        Play();
        // An axis value of 0.2 is expected to fall inside the dead centre, giving no movement and
        // a Speed of 0.
        Input.SetAxis("Horizontal1", 0.2f);
        Frames(1);
        Assert.Equal(0f, Scene.Player1.transform.position.x);
        Assert.Equal(0f, Scene.Player1.animator.GetFloat("Speed"));

        // Only the axis signs are expected to count: 0.5 and -1 each move the player by 0.15 in
        // one 0.05 s frame, and DPadY1 at -1 moves it up.
        Input.SetAxis("Horizontal1", 0.5f);
        Input.SetAxis("DPadY1", -1f);
        Frames(1);
        Assert.Equal(0.15f, Scene.Player1.transform.position.x, 3);
        Assert.Equal(0.15f, Scene.Player1.transform.position.y, 3);
        // With both axes moving, the facing is expected to follow the vertical one.
        Assert.Equal(1f, Scene.Player1.animator.GetFloat("Vertical"));
        Assert.Equal(0f, Scene.Player1.animator.GetFloat("Horizontal"));
        Assert.Equal(1f, Scene.Player1.animator.GetFloat("Speed"));
    }

    [Fact]
    public void LeavingRangeWithdrawsReadiness()
    {
        Play();
        Reach(Scene.Player1, "BoilerLeft", "AJoyStick1");
        Scene.Player1.transform.position = new Vector3(0, 0, 0);
        Frames(1);
        Assert.False(Machine("BoilerLeft").Waiting.activeInHierarchy);
        Reach(Scene.Player2, "BoilerRight", "AJoyStick2");
        // Player1 has left range, so Player2's press is expected to show nothing and only leave
        // BoilerRight waiting.
        Assert.Empty(Scene.Shown());
        Assert.True(Machine("BoilerRight").Waiting.activeInHierarchy);
    }

    [Fact]
    public void AChallengeIgnoresOtherButtonsTimesEachPromptAndPausesTheRound()
    {
        Play();
        Reach(Scene.Player1, "Pump", "AJoyStick1");
        float timer = Scene.Controller.Timer;
        float life = Life("Pump");
        // A press from the other player's button is expected to be ignored during Player1's
        // challenge.
        Press("AJoyStick2");
        for (int i = 0; i < 2; i++)
        {
            Wait(1.5f);
            Press(Prompt());
        }
        Assert.Contains("PumpDialog", Scene.Shown());
        // A wrong press ends the challenge. The unchanged Timer shows the round was paused, and a
        // frame later the life bar has lost 0.3.
        Press(Wrong());
        Assert.Equal(timer, Scene.Controller.Timer);
        Frames(1);
        Assert.Equal(life - 0.3f, Life("Pump"), 2);
    }

    [Fact]
    public void TheFourthFailureDestroysAMachineAndBreaksNext()
    {
        Play();
        // Three wrong answers leave Pump broken. A fourth destroys it and moves the breakage on to
        // Valve.
        for (int i = 0; i < 3; i++)
        {
            Reach(Scene.Player1, "Pump", "AJoyStick1");
            Press(Wrong());
        }
        Assert.Equal(ReparableState.Broken, StateOf("Pump"));
        Reach(Scene.Player1, "Pump", "AJoyStick1");
        Press(Wrong());
        Assert.Equal(ReparableState.Destroyed, StateOf("Pump"));
        Assert.Equal(ReparableState.Broken, StateOf("Valve"));
    }
}
