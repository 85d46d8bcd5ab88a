// Stands in for the engine's UI components (UnityEngine.UI: Button, Image, Text, Slider, Mask, SpriteState and their bases):
// components holding what the game sets; a click is Button.onClick.Invoke().
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> _listeners = new List<Action>();
            public void AddListener(Action call) { _listeners.Add(call); }
            public void Invoke() { foreach (var call in _listeners.ToArray()) call(); }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite disabledSprite;
    }
}
