// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// What Unity's player does around the scripts: runs frames, sets the serialized fields of a scene
/// being loaded, and clears the scene. A scene is built under an inactive root whose activation
/// plays the part of loading it.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts the behaviours not yet started, then updates them; a behaviour that becomes active
    /// during the frame waits for the next one.
    /// </summary>
    public static void RunFrame(float seconds)
    {
        Time.deltaTime = seconds;
        Input.NextFrame();
        MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in live)
        {
            if (!behaviour.Started && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.Started = true;
                behaviour.Send("Start");
            }
        }
        foreach (MonoBehaviour behaviour in live)
        {
            if (behaviour.Started && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.Send("Update");
            }
        }
    }

    public static void SetField(Object target, string field, object value)
    {
        FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (info == null)
        {
            throw new System.MissingFieldException(target.GetType().Name, field);
        }
        info.SetValue(target, value);
    }

    public static void Clear()
    {
        GameObject.All.Clear();
        Input.Clear();
        Application.QuitRequested = false;
        Time.deltaTime = 0f;
    }
}
