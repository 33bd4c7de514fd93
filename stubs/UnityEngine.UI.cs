// Stand-in for Unity's UI (UnityEngine.UI), part of the UnityEngine stand-in: the controls hold
// their values and call back as the scene wires them; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        private float _fillAmount = 1f;

        public Sprite sprite;

        public float fillAmount { get => _fillAmount; set => _fillAmount = Math.Clamp(value, 0f, 1f); }
    }

    public class Slider : MonoBehaviour
    {
        private float _value;

        /// <summary>Called with the new value when it changes.</summary>
        public Action<float> onValueChanged;

        public float value
        {
            get => _value;
            set
            {
                if (_value == value) return;
                _value = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        private bool _isOn = true;

        /// <summary>Called with the new state when it changes.</summary>
        public Action<bool> onValueChanged;

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
