// Stand-in for UnityEngine.Sprite: a blank placeholder (the art is not part of the repository).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
