// Part of the plain stand-in for the Unity game engine: the UI components and events the scripts use, as data; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke()
        {
            if (calls != null)
                calls();
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }

        public void Invoke(T0 arg0)
        {
            if (calls != null)
                calls(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
        public SpriteState spriteState;

        /// <summary>
        /// The Image on the button's object.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on;
        private ToggleGroup toggleGroup;

        /// <summary>
        /// A change raises onValueChanged; turning on switches off the other toggles of the group
        /// first.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                if (on && toggleGroup != null)
                    toggleGroup.NotifyToggleOn(this);
                onValueChanged.Invoke(on);
            }
        }

        /// <summary>
        /// The group this toggle belongs to; a toggle already on switches the group's others off.
        /// </summary>
        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup = value;
                if (on && toggleGroup != null)
                    toggleGroup.NotifyToggleOn(this);
            }
        }
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    /// <summary>
    /// Keeps at most one of its toggles on: those on live objects whose group it is.
    /// </summary>
    public class ToggleGroup : MonoBehaviour
    {
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in new List<Toggle>(EngineHost.Live<Toggle>()))
                if (other != toggle && other.group == this)
                    other.isOn = false;
        }
    }
}
