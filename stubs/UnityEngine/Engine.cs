// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System;

namespace UnityEngine;

/// <summary>
/// The length of the frame being run.
/// </summary>
public static class Time
{
    public static float deltaTime { get; internal set; }
}

/// <summary>
/// Quit only tells the host, which stops on it.
/// </summary>
public static class Application
{
    public static bool QuitRequested { get; internal set; }

    public static void Quit() => QuitRequested = true;
}

/// <summary>
/// Random whole numbers, the upper bound excluded.
/// </summary>
public static class Random
{
    private static readonly System.Random _random = new System.Random();

    public static int Range(int min, int max) => _random.Next(min, max);
}

/// <summary>
/// Marks a field that the scene sets.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}
