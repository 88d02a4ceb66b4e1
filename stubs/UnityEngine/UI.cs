// A stand-in for the Unity engine: events, and the UI and TextMeshPro controls that src/ uses (nothing drawn).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>The value stays within minValue..maxValue; onValueChanged fires when it changes.</summary>
    public class Slider : Behaviour
    {
        float current, min, max = 1;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float minValue
        {
            get => min;
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, min, max);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; }
    }

    /// <summary>A value of -1 means nothing is chosen; onValueChanged fires when the value changes.</summary>
    public class TMP_Dropdown : Behaviour
    {
        int current;

        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        public int value
        {
            get => current;
            set
            {
                // Any int is stored in this stub, whereas TMP_Dropdown clamps the value to the
                // range its options allow.
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
