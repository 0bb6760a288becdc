// Stand-in for UnityEngine.RenderTexture: a blank placeholder.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
        }
    }
}
