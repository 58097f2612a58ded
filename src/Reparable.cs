/*
 * Models one repairable object that goes from Breakable to Broken and then to Repaired or
 * Destroyed, and swaps its visuals to match. Objects form a chain: the one marked First breaks on
 * its first Update, and each later one breaks when its predecessor's Repair or Destroy calls
 * Next.Break. While Broken, it tracks whether its assigned player is near, opens its QTEDialog on
 * the activate button, and loses health over time. GameController reads State to decide the
 * outcome and calls Reset to start a new round.
 */
using UnityEngine;

public class Reparable : MonoBehaviour
{
    [SerializeField] protected QTEDialog Dialog;
    [SerializeField] protected GameObject RepairedObject;
    [SerializeField] protected GameObject BrokenObject;
    [SerializeField] protected GameObject DestroyedObject;
    [SerializeField] protected GameObject LifeBar;
    /// <summary>
    /// Only this player can open the dialog, and its index selects its slot in Dialog.activations.
    /// </summary>
    [SerializeField] protected Dorel Player;
    [SerializeField] protected float InteractionDistance = 5f;

    [SerializeField] protected GameObject InRangeMarker;
    [SerializeField] protected GameObject WaitingMarker;

    [SerializeField] protected float StartHealth = 100f;
    [SerializeField] protected float HealthDecay = 1f;
    [SerializeField] protected float RepairFailDamage = 30f;
    /// <summary>
    /// When set, this object breaks by itself. Otherwise it stays Breakable until a predecessor
    /// reaches it through Next.
    /// </summary>
    [SerializeField] protected bool First;
    [SerializeField] protected Reparable Next;
    [SerializeField] protected GameObject DialogCanvas;
    [SerializeField] protected string ActivateButtonName;

    private ReparableState _state;
    private float _health;

    /// <summary>
    /// Remembers the last in-range result, so markers change only on entering or leaving range, not
    /// every frame.
    /// </summary>
    private bool _inRange;

    public ReparableState State => _state;

    private void Start()
    {
        Reset();
    }

    /// <summary>
    /// Repaired and Destroyed are end states with no work per frame.
    /// </summary>
    private void Update()
    {
        switch (_state)
        {
            case ReparableState.Breakable:
                UpdateBreakable();
                break;

            case ReparableState.Broken:
                UpdateBroken();
                break;
        }
    }

    /// <summary>
    /// Called by Start and by GameController on entering Intro.
    /// </summary>
    public void Reset()
    {
        _health = StartHealth;
        _state = ReparableState.Breakable;
        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(false);
        }
        SetStateGraphics();

        // GameObject.Find returns only active objects, so this lookup finds the canvas only if it
        // is active when Reset runs.
        if(DialogCanvas == null)
        {
            DialogCanvas = GameObject.Find("DialogCanvas");
        }
    }

    private void UpdateBreakable()
    {
        if (First)
        {
            Break();
        }
    }

    /// <summary>
    /// Every step needs the dialog, the player, the canvas and an active player. While the player
    /// is frozen by an open dialog or an end screen, nothing here runs, and health does not decay.
    /// </summary>
    private void UpdateBroken()
    {
        if (Dialog != null)
        {
            if (Player != null)
            {
                if (Player.active)
                {
                    if (DialogCanvas != null)
                    {
                        if ((Player.transform.position - transform.position).magnitude < InteractionDistance)
                        {
                            if (!_inRange)
                            {
                                _inRange = true;
                                if (InRangeMarker != null)
                                {
                                    InRangeMarker.SetActive(true);
                                }
                            }
                        }
                        else
                        {
                            // On leaving range, this player's flag in Dialog.activations is
                            // cleared, so an earlier press stops counting once the player walks
                            // away.
                            if (_inRange)
                            {
                                _inRange = false;

                                if (InRangeMarker != null)
                                {
                                    InRangeMarker.SetActive(false);
                                }

                                if (WaitingMarker != null)
                                {
                                    WaitingMarker.SetActive(false);
                                }

                                if (Dialog != null)
                                {
                                    if (Player != null)
                                    {
                                        Dialog.activations[Player.index] = false;
                                    }
                                }
                            }
                        }

                        if (_inRange)
                        {
                            if (Input.GetButtonDown(ActivateButtonName))
                            {
                                TryActivate();
                            }
                        }

                        // Health falls by HealthDecay per second while the dialog reports it
                        // cannot be activated. With 100 health and a decay of 1, that takes 100
                        // seconds. The test is below zero, so reaching exactly 0 does not yet
                        // destroy.
                        if (Dialog != null)
                        {
                            if (!Dialog.Activable())
                            {
                                _health -= HealthDecay * Time.deltaTime;

                                if (_health < 0)
                                {
                                    _health = 0;
                                    Destroy();
                                }
                            }
                        }

                        if (LifeBar != null)
                        {
                            // The bar's x scale is the health fraction, so 70 of 100 gives 0.7.
                            // The y and z scales keep their values.
                            LifeBar.transform.localScale = new Vector3(_health / StartHealth, LifeBar.transform.localScale.y, LifeBar.transform.localScale.z);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Repair and Destroy both break Next, so the chain moves on whatever the outcome.
    /// </summary>
    public void Repair()
    {
        _state = ReparableState.Repaired;
        SetStateGraphics();

        if (Next != null)
        {
            Next.Break();
        }
    }

    public void Break()
    {
        _state = ReparableState.Broken;
        SetStateGraphics();
    }

    /// <summary>
    /// Each failed attempt costs RepairFailDamage at once. With 100 health and 30 damage, the
    /// fourth failure drops health to -20, which is clamped to 0 and destroys the object. A smaller
    /// loss shows on the life bar at the next UpdateBroken.
    /// </summary>
    public void FailRepair()
    {
        _health -= RepairFailDamage;

        if(_health < 0)
        {
            _health = 0;
            Destroy();
        }
    }

    public void Destroy()
    {
        _state = ReparableState.Destroyed;
        SetStateGraphics();

        if (Next != null)
        {
            Next.Break();
        }
    }

    /// <summary>
    /// Records this player's request first, then opens the dialog only if Dialog.Activable now
    /// holds, and otherwise shows WaitingMarker. Opening shows the canvas, which also pauses
    /// GameController's outcome check. It then freezes the player and clears _inRange, so range is
    /// worked out afresh once the player moves again.
    /// </summary>
    protected void TryActivate()
    {
        if (Dialog != null)
        {
            if (Player != null)
            {
                if (DialogCanvas != null)
                {
                    Dialog.activations[Player.index] = true;

                    if (Dialog.Activable())
                    {
                        DialogCanvas.SetActive(true);
                        Dialog.gameObject.SetActive(true);
                        Dialog.Activate();

                        _inRange = false;

                        if (WaitingMarker != null)
                        {
                            WaitingMarker.SetActive(false);
                        }

                        if (InRangeMarker != null)
                        {
                            InRangeMarker.SetActive(false);
                        }

                        DeActivatePlayer();
                    }
                    else
                    {
                        if (WaitingMarker != null)
                        {
                            WaitingMarker.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets active back to true on the assigned player. It is the counterpart of DeActivatePlayer,
    /// which TryActivate calls when the dialog opens.
    /// </summary>
    public void ActivatePlayer()
    {
        if (Player != null)
        {
            Player.active = true;
        }
    }

    public void DeActivatePlayer()
    {
        if (Player != null)
        {
            Player.active = false;
        }
    }

    /// <summary>
    /// Both markers are hidden on every state change. Each case then shows one of the repaired,
    /// broken and destroyed objects and hides the other two. Breakable shows the repaired object,
    /// and the life bar is visible only while Broken.
    /// </summary>
    protected void SetStateGraphics()
    {
        if(WaitingMarker != null)
        {
            WaitingMarker.SetActive(false);
        }

        if(InRangeMarker != null)
        {
            InRangeMarker.SetActive(false);
        }

        switch (_state)
        {
            case ReparableState.Breakable:
                if(BrokenObject != null)
                {
                    BrokenObject.SetActive(false);
                }

                if(RepairedObject != null)
                {
                    RepairedObject.SetActive(true);
                }

                if(DestroyedObject != null)
                {
                    DestroyedObject.SetActive(false);
                }

                if(LifeBar != null)
                {
                    LifeBar.SetActive(false);
                }

                break;

            case ReparableState.Broken:
                if (BrokenObject != null)
                {
                    BrokenObject.SetActive(true);
                }

                if (RepairedObject != null)
                {
                    RepairedObject.SetActive(false);
                }

                if (DestroyedObject != null)
                {
                    DestroyedObject.SetActive(false);
                }

                if (LifeBar != null)
                {
                    LifeBar.SetActive(true);
                }

                break;

            case ReparableState.Repaired:
                if (BrokenObject != null)
                {
                    BrokenObject.SetActive(false);
                }

                if (RepairedObject != null)
                {
                    RepairedObject.SetActive(true);
                }

                if (DestroyedObject != null)
                {
                    DestroyedObject.SetActive(false);
                }

                if (LifeBar != null)
                {
                    LifeBar.SetActive(false);
                }


                break;

            case ReparableState.Destroyed:
                if (BrokenObject != null)
                {
                    BrokenObject.SetActive(false);
                }

                if (RepairedObject != null)
                {
                    RepairedObject.SetActive(false);
                }

                if (DestroyedObject != null)
                {
                    DestroyedObject.SetActive(true);
                }

                if (LifeBar != null)
                {
                    LifeBar.SetActive(false);
                }
                break;
        }
    }
}
