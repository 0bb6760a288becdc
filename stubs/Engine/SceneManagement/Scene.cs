// Stand-in for UnityEngine.SceneManagement.Scene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unity's Scene also has a name, a path and a handle.
    /// </summary>
    public struct Scene
    {
        internal Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        public int buildIndex { get; }
    }
}
