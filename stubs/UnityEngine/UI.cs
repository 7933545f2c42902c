/*
 * Stand-in for UnityEngine.UI: the components the scripts read and set. onClick and
 * onValueChanged hold what the scene wires to a control, as a scene file would; the host runs them.
 */
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Action onClick;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
        public Action onValueChanged;
    }

    public class Slider : Selectable
    {
        public float value;
        public Action onValueChanged;
    }

    public class Outline : Behaviour { }

    public class GraphicRaycaster : Behaviour { }
}
