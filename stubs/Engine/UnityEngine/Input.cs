// Stand-in for UnityEngine.Input: no touch or keys in the headless player.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetMouseButton(int button) => false;
        public static bool GetKeyDown(KeyCode key) => false;
    }
}
