// Stand-in for TMPro.TextMeshProUGUI: plain text state.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        [SerializeField] private string _text = "";

        public string text
        {
            get => _text;
            // Unlike TextMeshPro, setting text rebuilds nothing.
            set => _text = value;
        }
    }
}
