// Stands in for Zenject's ProjectContext: the application-wide container built once from its installers.
using System.Collections.Generic;

namespace Zenject
{
    public class ProjectContext
    {
        public ProjectContext(IEnumerable<IInstaller> installers)
        {
            Instance = this;
            Container.Bind<SceneContextRegistry>().AsSingle();
            Container.Install(installers);
            Container.ResolveNonLazy();
        }

        public static ProjectContext Instance { get; private set; }

        public DiContainer Container { get; } = new DiContainer();
    }
}
