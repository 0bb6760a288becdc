// Stands in for Zenject's SceneContextRegistry: the scene contexts alive, oldest first.
using System.Collections.Generic;

namespace Zenject
{
    public class SceneContextRegistry
    {
        private readonly List<SceneContext> _sceneContexts = new List<SceneContext>();

        public IEnumerable<SceneContext> SceneContexts => _sceneContexts;

        internal void Add(SceneContext context)
            => _sceneContexts.Add(context);

        internal void Remove(SceneContext context)
            => _sceneContexts.Remove(context);
    }
}
