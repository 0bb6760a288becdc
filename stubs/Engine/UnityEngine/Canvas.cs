// Stand-in for UnityEngine.Canvas.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField] private RenderMode _renderMode;
        [SerializeField] private Camera _worldCamera;

        public RenderMode renderMode { get => _renderMode; set => _renderMode = value; }
        public Camera worldCamera => _worldCamera;
    }
}
