/*
 * Assembles the example's scene in code: two players, four machines, the game controller, a sound
 * controller and a dialog canvas holding the intro, help, win, loss and repair-challenge dialogs.
 * Each script's fields are wired with Host.SetField by field name. Every object is created through
 * Make, which also records each object made under DialogCanvas, so Shown can list the visible
 * dialogs and prompts in creation order. The host and tests read the public Controller, players
 * and Machines afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scene that Unity would load: the fields are set under an inactive root, whose
/// activation then runs the OnEnable of every script. Players and machines come before the canvas,
/// so their scripts are updated first in each frame.
/// </summary>
public class GameScene
{
    public readonly GameController Controller;
    public readonly Dorel Player1;
    public readonly Dorel Player2;
    /// <summary>
    /// Filled by MakeMachine in the order Pump, Valve, BoilerLeft, BoilerRight, which is the order
    /// the host prints them.
    /// </summary>
    public readonly List<Machine> Machines = new List<Machine>();
    private readonly GameObject _root = new GameObject("Scene");
    private readonly GameObject _canvas;
    /// <summary>
    /// Holds DialogCanvas and everything made under it, in creation order. Shown filters this list,
    /// so the tests compare names in this order.
    /// </summary>
    private readonly List<GameObject> _canvasObjects = new List<GameObject>();

    public GameScene()
    {
        // While the root is inactive, AddComponent sends no OnEnable, so every SetField below is
        // in place before any script runs.
        _root.SetActive(false);
        GameObject sound = Make("SoundController", _root);
        SoundController soundController = sound.AddComponent<SoundController>();
        AudioSource music = sound.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "Music" };
        // The object holds two AudioSources. The first one added becomes MusicSource with the
        // Music clip, and the second becomes AudioSource.
        Host.SetField(soundController, "AudioSource", sound.AddComponent<AudioSource>());
        Host.SetField(soundController, "MusicSource", music);
        foreach (string clip in new[] { "QTESucces", "QTEFail", "RepairSucces", "RepairFail", "Victory", "Fail" })
        {
            // Field names are built from the clip names, so QTESucces sets QTESuccesClip. SetField
            // throws MissingFieldException when a name has no field.
            Host.SetField(soundController, clip + "Clip", new AudioClip { name = clip });
        }

        // Index 0 and 1 pick the player's slot in a QTEDialog's activations and become the axis
        // suffixes 1 and 2.
        Player1 = MakePlayer("Player1", 0, new Vector3(0, 0, 0), KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);
        Player2 = MakePlayer("Player2", 1, new Vector3(0, -2, 0), KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow);
        Machine pump = MakeMachine("Pump", new Vector3(6, 0, 0), Player1, "AJoyStick1");
        Machine valve = MakeMachine("Valve", new Vector3(-6, -2, 0), Player2, "AJoyStick2");
        Machine boilerLeft = MakeMachine("BoilerLeft", new Vector3(-2, 6, 0), Player1, "AJoyStick1");
        Machine boilerRight = MakeMachine("BoilerRight", new Vector3(2, 6, 0), Player2, "AJoyStick2");
        // Valve is the only machine not marked First, and it is linked in only through Pump's
        // Next.
        Host.SetField(pump.Reparable, "Next", valve.Reparable);
        foreach (Machine machine in new[] { pump, boilerLeft, boilerRight })
        {
            Host.SetField(machine.Reparable, "First", true);
        }

        // Made before the dialogs because MakeDialog copies Controller into each dialog's
        // Controller field, which would copy null if this ran later.
        Controller = Make("GameController", _root).AddComponent<GameController>();
        _canvas = Make("DialogCanvas", _root);
        // Added after Make returns, so the canvas enters the list once. From here on, Make adds
        // each object whose parent is listed, which tracks the whole subtree.
        _canvasObjects.Add(_canvas);
        GameObject intro = Make("IntroDialog", _canvas);
        IntroDialog introDialog = intro.AddComponent<IntroDialog>();
        Host.SetField(introDialog, "PressA", Make("PressA", intro));
        Host.SetField(intro.AddComponent<TextCrawl>(), "Text", Make("Text", intro));
        Host.SetField(introDialog, "Controller", Controller);
        Host.SetField(Controller, "IntroDialog", intro);
        Host.SetField(Controller, "HelpDialog", MakeDialog<HelpDialog>("HelpDialog"));
        Host.SetField(Controller, "WinDialog", MakeDialog<WinDialog>("WinDialog"));
        Host.SetField(Controller, "LooseDialog", MakeDialog<LooseDialog>("LooseDialog"));
        Host.SetField(Controller, "DialogCanvas", _canvas);
        Host.SetField(Controller, "Player1", Player1);
        Host.SetField(Controller, "Player2", Player2);

        MakeChallenge("PumpDialog", Buttons("1"), pump);
        MakeChallenge("ValveDialog", Buttons("2"), valve);
        MakeChallenge("BoilerDialog", Buttons("1").Concat(Buttons("2")).ToArray(), boilerLeft, boilerRight);

        // Activating the root stands for the load. IntroDialog, never switched off, shows at once,
        // while the dialogs switched off by MakeDialog and MakeChallenge stay hidden and get no
        // OnEnable.
        _root.SetActive(true);
    }

    /// <summary>
    /// The names of the objects under DialogCanvas, itself included, that are active in the hierarchy.
    /// </summary>
    public IEnumerable<string> Shown()
    {
        // Every listed object is under DialogCanvas, so this returns nothing while the canvas is
        // inactive.
        return _canvasObjects.Where(o => o.activeInHierarchy).Select(o => o.name);
    }

    private GameObject Make(string name, GameObject parent)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent.transform;
        // A parent is listed only if it is the canvas or was made under it.
        if (_canvasObjects.Contains(parent))
        {
            _canvasObjects.Add(made);
        }
        return made;
    }

    private Dorel MakePlayer(string name, int index, Vector3 position, KeyCode up, KeyCode down, KeyCode left, KeyCode right)
    {
        GameObject player = Make(name, _root);
        player.transform.position = position;
        Dorel dorel = player.AddComponent<Dorel>();
        // Index 0 gives Horizontal1, Vertical1, DPadX1 and DPadY1, and index 1 gives the same
        // names with 2.
        string number = (index + 1).ToString();
        dorel.index = index;
        dorel.animator = player.AddComponent<Animator>();
        Host.SetField(dorel, "HorizontalAxis1", "Horizontal" + number);
        Host.SetField(dorel, "VerticalAxis1", "Vertical" + number);
        Host.SetField(dorel, "HorizontalAxis2", "DPadX" + number);
        Host.SetField(dorel, "VerticalAxis2", "DPadY" + number);
        Host.SetField(dorel, "Up", up);
        Host.SetField(dorel, "Down", down);
        Host.SetField(dorel, "Left", left);
        Host.SetField(dorel, "Right", right);
        // With Speed 3, one second of a held key moves a player 3 units: Player1 from x 0 to 3, or
        // Player2 from y -2 to 1.
        Host.SetField(dorel, "Speed", 3f);
        return dorel;
    }

    private Machine MakeMachine(string name, Vector3 position, Dorel player, string button)
    {
        GameObject machineObject = Make(name, _root);
        machineObject.transform.position = position;
        // LifeBar, InRange and Waiting are children of the machine object. The host reads them
        // through Machine, while Reparable gets the same objects below.
        Machine machine = new Machine
        {
            Name = name,
            Reparable = machineObject.AddComponent<Reparable>(),
            LifeBar = Make("LifeBar", machineObject),
            InRange = Make("InRange", machineObject),
            Waiting = Make("Waiting", machineObject)
        };
        Host.SetField(machine.Reparable, "RepairedObject", Make("Repaired", machineObject));
        Host.SetField(machine.Reparable, "BrokenObject", Make("Broken", machineObject));
        Host.SetField(machine.Reparable, "DestroyedObject", Make("Destroyed", machineObject));
        Host.SetField(machine.Reparable, "LifeBar", machine.LifeBar);
        Host.SetField(machine.Reparable, "InRangeMarker", machine.InRange);
        Host.SetField(machine.Reparable, "WaitingMarker", machine.Waiting);
        Host.SetField(machine.Reparable, "Player", player);
        // The tests place Player1 at x 4.5, which is 1.5 from the Pump at x 6 and inside this
        // distance, and then expect the InRange marker.
        Host.SetField(machine.Reparable, "InteractionDistance", 2f);
        Host.SetField(machine.Reparable, "ActivateButtonName", button);
        Machines.Add(machine);
        return machine;
    }

    private GameObject MakeDialog<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject dialog = Make(name, _canvas);
        // Switched off before the script is added, so the dialog stays hidden when the root is
        // activated.
        dialog.SetActive(false);
        Host.SetField(dialog.AddComponent<T>(), "Controller", Controller);
        return dialog;
    }

    private void MakeChallenge(string name, string[] buttons, params Machine[] machines)
    {
        GameObject dialogObject = Make(name, _canvas);
        dialogObject.SetActive(false);
        QTEDialog dialog = dialogObject.AddComponent<QTEDialog>();
        // A single-machine challenge gets one Reparable, and the boiler's challenge gets two.
        Host.SetField(dialog, "Reparables", machines.Select(m => m.Reparable).ToArray());
        Host.SetField(dialog, "DialogCanvas", _canvas);
        Host.SetField(dialog, "Buttons", buttons);
        // Each prompt is named after its button, such as AJoyStick1, and sits under the dialog, so
        // a visible prompt appears in Shown.
        Host.SetField(dialog, "Prompts", buttons.Select(button => Make(button, dialogObject)).ToArray());
        Host.SetField(dialog, "Hits", 3);
        Host.SetField(dialog, "PromptTime", 2f);
        foreach (Machine machine in machines)
        {
            // Every machine passed here points at the same dialog, which is how the two boilers
            // share one challenge.
            Host.SetField(machine.Reparable, "Dialog", dialog);
        }
    }

    /// <summary>
    /// The four buttons of one joystick, as the challenges ask for them.
    /// </summary>
    public static string[] Buttons(string joystick)
    {
        // Buttons("1") gives AJoyStick1, BJoyStick1, XJoyStick1 and YJoyStick1. AJoyStick1 is also
        // Player1's activate button.
        return new[] { "A", "B", "X", "Y" }.Select(button => button + "JoyStick" + joystick).ToArray();
    }
}
