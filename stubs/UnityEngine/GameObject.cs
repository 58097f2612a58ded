// A stand-in for the Unity engine: only what the game's scripts call, and the host's part.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// An object of the scene, active at the root when made; it is active in the hierarchy while it
/// and all its parents are active, and its behaviours get OnEnable when it becomes so.
/// </summary>
public class GameObject : Object
{
    internal static readonly List<GameObject> All = new List<GameObject>();
    internal readonly List<Component> Components = new List<Component>();
    private bool _activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        All.Add(this);
    }

    public Transform transform { get; }

    public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        _activeSelf = value;
        if (!was && activeInHierarchy)
        {
            foreach (GameObject o in All.ToArray())
            {
                if (o.activeInHierarchy && o.IsUnder(this))
                {
                    foreach (MonoBehaviour behaviour in o.Components.OfType<MonoBehaviour>().ToArray())
                    {
                        behaviour.Send("OnEnable");
                    }
                }
            }
        }
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        Components.Add(component);
        if (activeInHierarchy && component is MonoBehaviour behaviour)
        {
            behaviour.Send("OnEnable");
        }
        return component;
    }

    public T GetComponent<T>()
    {
        return Components.OfType<T>().FirstOrDefault();
    }

    public static GameObject Find(string name)
    {
        return All.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    private bool IsUnder(GameObject root)
    {
        return this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));
    }
}
