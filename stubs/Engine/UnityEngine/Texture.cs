// Stand-in for UnityEngine.Texture: a blank placeholder.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
