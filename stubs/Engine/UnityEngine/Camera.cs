// Stand-in for UnityEngine.Camera: screen and world space coincide; no main camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => null;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }
}
