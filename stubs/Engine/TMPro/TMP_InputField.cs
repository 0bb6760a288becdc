// Stand-in for TMPro.TMP_InputField: plain text state.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get => _text;
            // Setting text raises no onValueChanged, unlike TMP.
            set => _text = value;
        }
    }
}
