// A stand-in for the Unity engine's UI: each control keeps its values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class GraphicRaycaster : Behaviour { }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) { listeners.Add(call); }
        public int listenerCount { get { return listeners.Count; } }
        public void Invoke(T value)
        {
            foreach (Action<T> call in listeners.ToArray()) call(value);
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image;
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool value;
        /// <summary>Setting it tells the listeners, as a tap on the toggle does.</summary>
        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>Sets the value without telling the listeners.</summary>
        public void SetIsOnWithoutNotify(bool value) { this.value = value; }

        internal override Component Copy()
        {
            Toggle copy = new Toggle();
            copy.value = value;
            copy.interactable = interactable;
            return copy;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public float size = 1;
    }
}
