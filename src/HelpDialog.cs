/*
 * Starts play when the A button on either joystick is pressed while this help screen is active.
 */
using UnityEngine;

public class HelpDialog : MonoBehaviour
{
    [SerializeField] protected GameController Controller;

    private void Update()
    {
        if (Controller != null)
        {
            if (Input.GetButtonDown("AJoyStick1") || Input.GetButtonDown("AJoyStick2"))
            {
                Controller.SetState(GameState.Game);
            }
        }
    }
}
