// Stand-in for UnityEngine.UI.Graphic: plain state.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private Material _material;

        public Color color
        {
            get => _color;
            set => _color = value;
        }

        /// <summary>
        /// Unity returns defaultMaterial rather than a new one.
        /// </summary>
        public Material material => _material ?? (_material = new Material());

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
