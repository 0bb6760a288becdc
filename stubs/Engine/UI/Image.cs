// Stand-in for UnityEngine.UI.Image: plain state.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField] private Sprite _sprite;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public float alphaHitTestMinimumThreshold { get; set; }

        /// <summary>
        /// Empty; Unity resizes the rect to the sprite.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }
}
