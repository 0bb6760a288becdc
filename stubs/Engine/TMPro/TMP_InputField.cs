// Stand-in for TMPro.TMP_InputField: plain text state, raising onValueChanged when the text changes.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string _text = "";
        [SerializeField] private OnChangeEvent _onValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged => _onValueChanged;

        public string text
        {
            get => _text;
            set
            {
                var newText = value ?? "";
                if (newText != _text)
                {
                    _text = newText;
                    _onValueChanged.Invoke(newText);
                }
            }
        }
    }
}
