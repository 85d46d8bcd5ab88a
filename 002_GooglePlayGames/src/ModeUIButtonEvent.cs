/*
 * Adds a public GameMode field, mode, to UIButtonEvent.
 */
using UnityEngine;

public class ModeUIButtonEvent : UIButtonEvent
{
    public GameMode mode;
}
