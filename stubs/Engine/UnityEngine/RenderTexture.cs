// Stand-in for UnityEngine.RenderTexture: a blank placeholder.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
    }
}
