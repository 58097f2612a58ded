/*
 * Drives the intro screen. It shows the PressA prompt once the screen has been up for
 * EndIntroTimer seconds, and moves to Help on A from either joystick.
 */
using UnityEngine;

public class IntroDialog : MonoBehaviour
{
    [SerializeField] protected GameController Controller;
    [SerializeField] protected float EndIntroTimer = 4f;
    [SerializeField] protected GameObject PressA;
    private float _timer;

    /// <summary>
    /// Runs each time the intro is shown again, so the prompt delay starts over.
    /// </summary>
    private void OnEnable()
    {
        _timer = 0;
        if (PressA != null)
        {
            PressA.SetActive(false);
        }
    }

    private void Update()
    {
        _timer += Time.deltaTime;
        if (_timer >= EndIntroTimer)
        {
            if (PressA != null)
            {
                if (!PressA.activeInHierarchy)
                {
                    PressA.SetActive(true);
                }
            }
        }
        if (Controller != null)
        {
            // The press is accepted at once, even before the prompt has appeared.
            if(Input.GetButtonDown("AJoyStick1") || Input.GetButtonDown("AJoyStick2"))
            {
                Controller.SetState(GameState.Help);
            }
        }
    }
}
