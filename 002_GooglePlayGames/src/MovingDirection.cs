using System;

/// <summary>
/// Moving direction.
/// </summary>
[Flags]
[Serializable]
public enum MovingDirection
{
    /// <summary>
    /// Powers of two, so directions can combine; for example, Top | Right is 3 and None is the
    /// empty set.
    /// </summary>
    None = 0,
    Top = 1,
    Right = 2,
    Bottom = 4,
    Left = 8
}
