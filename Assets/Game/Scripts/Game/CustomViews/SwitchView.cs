/*
 * Slider-backed on/off toggle in which the slider at its minimum means on. Every value change
 * updates the fill and labels and raises SwitchDone with the new state.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.Game.CustomViews
{
    public class SwitchView : MonoBehaviour
    {
        [SerializeField]
        private Image _fill;

        [SerializeField]
        private TextMeshProUGUI _offLabel;

        [SerializeField]
        private TextMeshProUGUI _onLabel;

        [SerializeField]
        private Slider _slider;

        [SerializeField]
        private Color _fillColor;

        public event Action<bool> SwitchDone;

        public bool IsOn
        {
            get => _slider.value == _slider.minValue;
            // The setter only redraws the fill and labels; the state itself lives in the slider
            // value.
            private set
            {
                var isOn = value;

                _fill.color = isOn ? Color.clear : _fillColor;
                _offLabel.text = isOn ? "" : "off";
                _onLabel.text = isOn ? "on" : "";
            }
        }

        private void Awake()
        {
            _slider.onValueChanged.AddListener(HandleValueChanged);
        }


        public void InitializeSwitchView(bool isOn)
        {
            IsOn = isOn;
            // Moving the slider raises onValueChanged when the value actually changes, so
            // initializing can also fire SwitchDone.
            _slider.value = isOn ? _slider.minValue : _slider.maxValue;
        }

        private void HandleValueChanged(float value)
        {
            IsOn = _slider.value == _slider.minValue;

            SwitchDone?.Invoke(IsOn);
        }
    }
}
