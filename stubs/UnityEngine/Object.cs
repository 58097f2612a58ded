// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Base of what a scene holds; finds components on the objects that are active in the hierarchy.
/// </summary>
public class Object
{
    public string name;

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return GameObject.All.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>()).ToArray();
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        return FindObjectsOfType<T>().FirstOrDefault();
    }
}
