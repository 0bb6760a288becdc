/*
 * Resolves controllers from the most recently registered scene context's container, or from the
 * injected container when no scene context exists, so controllers get scene bindings whenever a
 * scene is present.
 */
using System.Linq;
using Zenject;

namespace Infra.Controllers.Core
{
    public class ControllerFactory
    {
        private readonly DiContainer _container;
        private readonly SceneContextRegistry _sceneContextRegistry;

        public ControllerFactory(DiContainer container, SceneContextRegistry sceneContextRegistry)
        {
            _container = container;
            _sceneContextRegistry = sceneContextRegistry;
        }

        public T Create<T>() where T : ControllerBase
        {
            var sceneContext = _sceneContextRegistry.SceneContexts.LastOrDefault();
            return (sceneContext?.Container ?? _container).Resolve<T>();
        }
    }
}
