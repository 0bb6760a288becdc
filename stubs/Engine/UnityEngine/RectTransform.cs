// Stand-in for UnityEngine.RectTransform.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        [SerializeField] private Vector2 _anchoredPosition;
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get => _anchoredPosition;
            set => _anchoredPosition = value;
        }

        public Vector2 sizeDelta
        {
            get => _sizeDelta;
            set => _sizeDelta = value;
        }

        /// <summary>
        /// Width is sizeDelta.x alone, while Unity's rect also counts the anchor spread, so
        /// stretched layouts differ.
        /// </summary>
        public Rect rect => new Rect { width = _sizeDelta.x };

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                _sizeDelta.x = size;
            }
            else
            {
                _sizeDelta.y = size;
            }
        }
    }
}
