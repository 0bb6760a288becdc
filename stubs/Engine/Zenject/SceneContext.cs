// Stands in for Zenject's SceneContext: a scene's container, child of the project's, injecting the scene's objects.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public class SceneContext : MonoBehaviour
    {
        private SceneContextRegistry _registry;

        public List<MonoInstaller> Installers { get; } = new List<MonoInstaller>();

        public DiContainer Container { get; private set; }

        /// <summary>
        /// Runs only when called; Zenject's context runs itself on Awake.
        /// </summary>
        public void Run()
        {
            Container = new DiContainer(ProjectContext.Instance.Container);
            _registry = Container.Resolve<SceneContextRegistry>();
            _registry.Add(this);
            Container.Install(Installers);
            foreach (var binding in GetComponentsInChildren<ZenjectBinding>(true))
                binding.Bind(Container);
            Container.InjectGameObject(gameObject);
            Container.ResolveNonLazy();
        }

        private void OnDestroy()
            => _registry.Remove(this);
    }
}
