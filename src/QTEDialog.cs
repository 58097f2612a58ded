using UnityEngine;

/// <summary>
/// The repair challenge of a machine, shared by the Reparables of a two-player machine: it opens
/// once as many players are ready as it has Reparables, prompts one of its buttons at a time and
/// repairs them after Hits right presses; another of its buttons, or a prompt left for PromptTime
/// seconds, fails it.
/// </summary>
public class QTEDialog : MonoBehaviour
{
    // One slot per player, indexed by Dorel.index; true while that player is ready.
    public bool[] activations = new bool[2];

    [SerializeField] protected Reparable[] Reparables;
    [SerializeField] protected GameObject DialogCanvas;
    [SerializeField] protected string[] Buttons;
    // One prompt per button, in the same order.
    [SerializeField] protected GameObject[] Prompts;
    [SerializeField] protected int Hits = 3;
    [SerializeField] protected float PromptTime = 2f;

    private SoundController _soundController;
    private int _prompt;
    private int _hits;
    private float _timer;

    private void Start()
    {
        _soundController = FindObjectOfType<SoundController>();
    }

    private void Update()
    {
        if (Buttons != null)
        {
            _timer += Time.deltaTime;
            if (Input.GetButtonDown(Buttons[_prompt]))
            {
                if (_soundController != null)
                {
                    _soundController.PlayQTESSucces();
                }

                _hits++;
                if (_hits >= Hits)
                {
                    End(true);
                }
                else
                {
                    ShowPrompt();
                }
            }
            else if (_timer > PromptTime || AnyButtonDown())
            {
                if (_soundController != null)
                {
                    _soundController.PlayQTESFail();
                }

                End(false);
            }
        }
    }

    public bool Activable()
    {
        int ready = 0;
        foreach (bool activation in activations)
        {
            if (activation)
            {
                ready++;
            }
        }

        return Reparables != null && ready >= Reparables.Length;
    }

    public void Activate()
    {
        _hits = 0;
        if (Reparables != null)
        {
            foreach (Reparable reparable in Reparables)
            {
                if (reparable != null)
                {
                    reparable.DeActivatePlayer();
                }
            }
        }

        ShowPrompt();
    }

    private void ShowPrompt()
    {
        HidePrompts();
        _timer = 0;
        if (Buttons != null)
        {
            _prompt = Random.Range(0, Buttons.Length);
            if (Prompts != null && _prompt < Prompts.Length && Prompts[_prompt] != null)
            {
                Prompts[_prompt].SetActive(true);
            }
        }
    }

    private void HidePrompts()
    {
        if (Prompts != null)
        {
            foreach (GameObject prompt in Prompts)
            {
                if (prompt != null)
                {
                    prompt.SetActive(false);
                }
            }
        }
    }

    private bool AnyButtonDown()
    {
        foreach (string button in Buttons)
        {
            if (Input.GetButtonDown(button))
            {
                return true;
            }
        }

        return false;
    }

    private void End(bool repaired)
    {
        HidePrompts();
        for (int i = 0; i < activations.Length; i++)
        {
            activations[i] = false;
        }

        // Hiding the canvas is what lets GameController check the round again.
        gameObject.SetActive(false);
        if (DialogCanvas != null)
        {
            DialogCanvas.SetActive(false);
        }

        if (Reparables != null)
        {
            foreach (Reparable reparable in Reparables)
            {
                if (reparable != null)
                {
                    if (repaired)
                    {
                        reparable.Repair();
                        if (_soundController != null)
                        {
                            _soundController.PlayRepairSucces();
                        }
                    }
                    else
                    {
                        reparable.FailRepair();
                        if (_soundController != null)
                        {
                            _soundController.PlayRepairFail();
                        }
                    }

                    reparable.ActivatePlayer();
                }
            }
        }
    }
}
