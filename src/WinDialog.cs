/*
 * On A from either joystick, leaves the win screen for Intro, which resets every reparable and the
 * timer.
 */
using UnityEngine;

public class WinDialog : MonoBehaviour
{
    [SerializeField] protected GameController Controller;

    private void Update()
    {
        if (Controller != null)
        {
            if (Input.GetButtonDown("AJoyStick1") || Input.GetButtonDown("AJoyStick2"))
            {
                Controller.SetState(GameState.Intro);
            }
        }
    }
}
