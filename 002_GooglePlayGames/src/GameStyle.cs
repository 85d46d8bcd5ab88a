using System;

/// <summary>
/// Game style.
/// </summary>
[Flags]
public enum GameStyle
{
    /// <summary>
    /// PCClassic is 0, so HasFlag(PCClassic) is true for every value. Compare with == instead.
    /// </summary>
    PCClassic = 0,
    Timing = 1,
    Quest = 2
}
