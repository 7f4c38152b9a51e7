// Stand-in for Unity UI, UnityEvents, the event system's pointer handlers and TextMeshPro: the
// values the scripts read and write and the events they listen to; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0) => calls.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A click invokes onClick while the button is interactable.
    /// </summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class ToggleGroup : Behaviour
    {
    }

    /// <summary>
    /// Setting isOn to a new value invokes onValueChanged; a click flips it.
    /// </summary>
    public class Toggle : Behaviour
    {
        private bool on;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>
    /// The value stays within 0 and maxValue; a new value invokes onValueChanged.
    /// </summary>
    public class Slider : Behaviour
    {
        private float current;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp(value, 0f, maxValue);
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    /// <summary>
    /// Text with a face colour and outline; its preferred size is worked out from the text.
    /// </summary>
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color faceColor = new Color(1, 1, 1);
        public float outlineWidth;
        public float fontSize = 36f;

        public float preferredWidth => text.Split('\n').Max(line => line.Length) * fontSize * 0.5f;

        public float preferredHeight => text.Split('\n').Length * fontSize * 1.2f;
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
