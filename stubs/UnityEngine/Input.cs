// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// The keys the example uses.
/// </summary>
public enum KeyCode
{
    None,
    W,
    A,
    S,
    D,
    UpArrow,
    DownArrow,
    LeftArrow,
    RightArrow,
    Escape
}

/// <summary>
/// The input device, worked by the host: keys held until released, axes kept until set again, and
/// a button press seen by GetButtonDown in the next frame only. Names never set read 0 or false.
/// </summary>
public static class Input
{
    private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
    private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
    private static HashSet<string> _pressed = new HashSet<string>();
    private static HashSet<string> _down = new HashSet<string>();

    public static bool GetKey(KeyCode key) => _held.Contains(key);

    public static bool GetKey(string name) => _held.Any(key => key.ToString().ToLowerInvariant() == name);

    public static float GetAxis(string name) => name != null && _axes.TryGetValue(name, out float value) ? value : 0f;

    public static bool GetButtonDown(string name) => _down.Contains(name);

    public static void Hold(KeyCode key) => _held.Add(key);

    public static void Release(KeyCode key) => _held.Remove(key);

    public static void SetAxis(string name, float value) => _axes[name] = value;

    public static void Press(string button) => _pressed.Add(button);

    internal static void NextFrame()
    {
        _down = _pressed;
        _pressed = new HashSet<string>();
    }

    internal static void Clear()
    {
        _held.Clear();
        _axes.Clear();
        _pressed.Clear();
        _down.Clear();
    }
}
