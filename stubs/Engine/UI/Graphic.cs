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

        public Material material
        {
            get => _material ?? (_material = new Material());
            set => _material = value;
        }

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
