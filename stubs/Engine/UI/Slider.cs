// Stand-in for UnityEngine.UI.Slider: the value clamps to its range and raises onValueChanged when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float _minValue;
        [SerializeField] private float _maxValue = 1;
        [SerializeField] private float _value;
        [SerializeField] private SliderEvent _onValueChanged = new SliderEvent();

        /// <summary>
        /// Both are read-only here, unlike Unity's, and no wholeNumbers rounding is applied.
        /// </summary>
        public float minValue => _minValue;
        public float maxValue => _maxValue;
        public SliderEvent onValueChanged => _onValueChanged;

        public float value
        {
            get => _value;
            set
            {
                var clamped = Mathf.Clamp(value, _minValue, _maxValue);
                if (clamped != _value)
                {
                    _value = clamped;
                    _onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}
