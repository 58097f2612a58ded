/// <summary>
/// A machine waits Breakable until it breaks, then ends Repaired or Destroyed.
/// </summary>
public enum ReparableState
{
    Breakable,
    Broken,
    Repaired,
    Destroyed
}
