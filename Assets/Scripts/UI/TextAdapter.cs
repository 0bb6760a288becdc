/*
 * Exposes a TextMeshPro label's text and color, plus this object's RectTransform, so callers do
 * not need to reference the label component.
 */
using TMPro;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class TextAdapter : MonoBehaviour
    {
        /// <summary>
        /// This must be assigned in the inspector, because both properties read and write through
        /// it.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI _label;

        public string text
        {
            get => _label.text;
            set => _label.text = value;
        }

        public Color color
        {
            get => _label.color;
            set => _label.color = value;
        }

        /// <summary>
        /// This is null when the transform is not a RectTransform.
        /// </summary>
        public RectTransform rectTransform => transform as RectTransform;
    }
}
