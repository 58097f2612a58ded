/*
 * Runs the game's screen flow between intro, help, play, win and lose, and decides the outcome
 * from the states of the Reparables in the scene. Start gathers the reparables and the
 * SoundController once, then enters Intro. The dialog components call SetState to move between
 * screens. While in Game, Update checks every frame whether the round has ended and, if so,
 * switches to Win or Loose. SetState is where dialogs are shown or hidden, both players' active
 * flags are set, and sound is stopped or started.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    [SerializeField] protected GameObject IntroDialog;
    [SerializeField] protected GameObject HelpDialog;
    [SerializeField] protected GameObject WinDialog;
    [SerializeField] protected GameObject LooseDialog;
    [SerializeField] protected GameObject DialogCanvas;
    [SerializeField] protected Dorel Player1;
    [SerializeField] protected Dorel Player2;
    /// <summary>
    /// Written only by SetState, and exposed read-only through State.
    /// </summary>
    private GameState _state;
    public GameState State => _state;

    /// <summary>
    /// Collected once in Start, so reparables created later are neither checked nor reset.
    /// </summary>
    private Reparable[] _reparables;

    /// <summary>
    /// Seconds spent in play while the result is still open. It is reset to zero on entering Intro
    /// and does not advance while the dialog canvas is shown.
    /// </summary>
    public float Timer;
    protected SoundController _soundController;

    private void Start()
    {
        _reparables = FindObjectsOfType<Reparable>();
        _soundController = FindObjectOfType<SoundController>();
        SetState(GameState.Intro);
    }

    private void Update()
    {
        if(_state == GameState.Game)
        {
            UpdateGame();
        }

        // GetKey is true for as long as the key is held, and escape quits in every state, not only
        // during play.
        if(Input.GetKey("escape"))
            Application.Quit();
    }

    private void UpdateGame()
    {
        if(_reparables != null)
        {
            if (DialogCanvas != null)
            {
                // A shown canvas pauses both the outcome check and the timer. This covers a screen
                // dialog and also a repair dialog opened by Reparable.
                if (!DialogCanvas.activeInHierarchy)
                {
                    bool win = true;
                    bool loose = true;

                    // win turns false on any Destroyed reparable. loose stays true only if no
                    // reparable is still Broken or Breakable, so here it means the round is over.
                    foreach (Reparable reparable in _reparables)
                    {
                        if (reparable.State == ReparableState.Destroyed)
                        {
                            win = false;
                        }

                        if (reparable.State == ReparableState.Broken || reparable.State == ReparableState.Breakable)
                        {
                            loose = false;
                        }
                    }

                    // Example: states Repaired, Destroyed, Repaired give loose true and win false,
                    // so the result is Loose. All Repaired gives Win, and one still Broken keeps
                    // play going. An empty array leaves both true and wins at once.
                    if (loose)
                    {
                        if (win)
                        {
                            SetState(GameState.Win);
                        }
                        else
                        {
                            SetState(GameState.Loose);
                        }
                    }
                    else
                    {
                        Timer += Time.deltaTime;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Every state change first stops all sound, then runs one case. That case shows its own
    /// dialog, hides the others and sets both players' active flag. A dialog and the canvas are
    /// shown only when both are assigned, and the Win and Loose clips play only in that case.
    /// </summary>
    public void SetState(GameState state)
    {
        _state = state;

        if (_soundController != null)
        {
            _soundController.Stop();
        }

        switch (_state)
        {
            case GameState.Intro:
                if (IntroDialog != null)
                {
                    if (DialogCanvas != null)
                    {

                        IntroDialog.SetActive(true);
                        DialogCanvas.SetActive(true);
                    }
                }
                if (Player1 != null)
                {
                    Player1.active = false;
                }
                if (Player2 != null)
                {
                    Player2.active = false;
                }
                if (HelpDialog != null)
                {
                    HelpDialog.SetActive(false);
                }
                if (WinDialog != null)
                {
                    WinDialog.SetActive(false);
                }
                if (LooseDialog != null)
                {
                    LooseDialog.SetActive(false);
                }

                // Entering Intro is how a finished round restarts. Every reparable goes back to
                // Breakable with full health, and the timer is cleared.
                if (_reparables != null)
                {
                    foreach (Reparable reparable in _reparables)
                    {
                        reparable.Reset();
                    }
                }

                Timer = 0f;
                break;

            // Help leaves the reparables and the timer as they are. IntroDialog moves here when A
            // is pressed.
            case GameState.Help:
                if (HelpDialog != null)
                {
                    if (DialogCanvas != null)
                    {
                        HelpDialog.SetActive(true);
                        DialogCanvas.SetActive(true);
                    }
                }
                if (Player1 != null)
                {
                    Player1.active = false;
                }
                if (Player2 != null)
                {
                    Player2.active = false;
                }
                if (IntroDialog != null)
                {
                    IntroDialog.SetActive(false);
                }
                if (WinDialog != null)
                {
                    WinDialog.SetActive(false);
                }
                if (LooseDialog != null)
                {
                    LooseDialog.SetActive(false);
                }
                break;

            // Game is the only state that hides the canvas and lets players move. Music starts
            // here, after the Stop at the top of the method.
            case GameState.Game:
                if (DialogCanvas != null)
                {
                    DialogCanvas.SetActive(false);
                }
                if (Player1 != null)
                {
                    Player1.active = true;
                }
                if (Player2 != null)
                {
                    Player2.active = true;
                }
                if (HelpDialog != null)
                {
                    HelpDialog.SetActive(false);
                }
                if (IntroDialog != null)
                {
                    IntroDialog.SetActive(false);
                }
                if (WinDialog != null)
                {
                    WinDialog.SetActive(false);
                }
                if (LooseDialog != null)
                {
                    LooseDialog.SetActive(false);
                }

                if (Player1 != null)
                {
                    Player1.active = true;
                }
                if (Player2 != null)
                {
                    Player2.active = true;
                }

                if (_soundController != null)
                {
                    _soundController.PlayMusic();
                }

                break;

            case GameState.Win:
                if (WinDialog != null)
                {
                    if (DialogCanvas != null)
                    {
                        WinDialog.SetActive(true);
                        DialogCanvas.SetActive(true);
                        if (_soundController != null)
                        {
                            _soundController.PlayVictory();
                        }
                    }
                }
                if (Player1 != null)
                {
                    Player1.active = false;
                }
                if (Player2 != null)
                {
                    Player2.active = false;
                }
                if (IntroDialog != null)
                {
                    IntroDialog.SetActive(false);
                }
                if (HelpDialog != null)
                {
                    HelpDialog.SetActive(false);
                }
                if (LooseDialog != null)
                {
                    LooseDialog.SetActive(false);
                }
                break;

            case GameState.Loose:
                if (LooseDialog != null)
                {
                    if (DialogCanvas != null)
                    {
                        LooseDialog.SetActive(true);
                        DialogCanvas.SetActive(true);
                        if (_soundController != null)
                        {
                            _soundController.PlayFail();
                        }
                    }
                }
                if (Player1 != null)
                {
                    Player1.active = false;
                }
                if (Player2 != null)
                {
                    Player2.active = false;
                }
                if (IntroDialog != null)
                {
                    IntroDialog.SetActive(false);
                }
                if (HelpDialog != null)
                {
                    HelpDialog.SetActive(false);
                }
                if (WinDialog != null)
                {
                    WinDialog.SetActive(false);
                }
                break;
        }
    }
}
