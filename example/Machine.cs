using UnityEngine;

/// <summary>
/// A machine of the scene and the objects that the screen reports on.
/// </summary>
public class Machine
{
    public string Name;
    public Reparable Reparable;
    public GameObject LifeBar;
    public GameObject InRange;
    public GameObject Waiting;
}
