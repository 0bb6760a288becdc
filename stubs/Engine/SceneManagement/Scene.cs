// Stand-in for UnityEngine.SceneManagement.Scene.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }

        public int buildIndex { get; }
        public string name { get; }
        public bool isLoaded => SceneManager.IsLoaded(buildIndex);

        public GameObject[] GetRootGameObjects()
        {
            var index = buildIndex;
            return SceneManager.Roots.Where(r => r._sceneIndex == index).ToArray();
        }
    }
}
