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
        public TextAnchor alignment;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class GraphicRaycaster : Behaviour { }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) { listeners.Add(call); }
        public int listenerCount { get { return listeners.Count; } }
        /// <summary>Calls each listener; what one throws is kept, as the engine logs it, and the rest still run.</summary>
        public void Invoke(T value)
        {
            foreach (Action<T> call in listeners.ToArray())
            {
                try
                {
                    call(value);
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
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
        string value = "";
        /// <summary>What the field holds; setting it shows it in the field's own Text.</summary>
        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                foreach (Text shown in GetComponentsInChildren<Text>()) shown.text = value;
            }
        }
    }

    public class Scrollbar : Selectable { }
}
