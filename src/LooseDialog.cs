/*
 * On A from either joystick, leaves the lose screen for Intro, which resets every reparable.
 */
using UnityEngine;

public class LooseDialog : MonoBehaviour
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
