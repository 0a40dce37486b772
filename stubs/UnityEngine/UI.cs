// Stand-in for the Unity engine's UI, events, TextMeshPro, Input System and Audio packages.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>onClick.Invoke() is a click.</summary>
    public class Button : MonoBehaviour
    {
        [System.NonSerialized] public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Setting minValue or maxValue here leaves value untouched, unlike Unity's Slider, which
        /// re-clamps the value whenever either changes.
        /// </summary>
        public float minValue = 0f, maxValue = 1f;
        float current;

        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, maxValue);
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Transform rectTransform => transform;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer { }
}
