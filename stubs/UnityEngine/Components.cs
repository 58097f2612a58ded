// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// A part of a GameObject.
/// </summary>
public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

/// <summary>
/// A script; the frame loop calls its OnEnable, Start and Update by name, as Unity does.
/// </summary>
public class MonoBehaviour : Component
{
    internal bool Started;

    internal void Send(string message)
    {
        MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}

/// <summary>
/// Position as the parent's position plus localPosition, with no rotation, and a scale.
/// </summary>
public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

/// <summary>
/// Keeps the float parameters that the scripts set; nothing is drawn.
/// </summary>
public class Animator : Component
{
    private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

    public void SetFloat(string name, float value)
    {
        _floats[name] = value;
    }

    public float GetFloat(string name)
    {
        return _floats.TryGetValue(name, out float value) ? value : 0f;
    }
}

/// <summary>
/// A collider with no physics behind it.
/// </summary>
public class BoxCollider2D : Component
{
}
