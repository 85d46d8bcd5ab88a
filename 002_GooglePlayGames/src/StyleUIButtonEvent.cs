/*
 * Button event that also carries a GameStyle, readable from the sender passed with the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class StyleUIButtonEvent : UIButtonEvent
{    
    public GameStyle style;
}
