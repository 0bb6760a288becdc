// Stand-in for UnityEngine.UI.Selectable.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        /// <summary>
        /// Adds an Image here; Unity returns targetGraphic.
        /// </summary>
        public Image image => GetComponent<Image>() ?? gameObject.AddComponent<Image>();
    }
}
