/*
 * Binds TermsPopupController for the loader scene, so each resolve in this container creates a new
 * popup controller.
 */
using ColorGarden.Initialization;
using Zenject;

namespace ColorGarden.Installers
{
    public class LoaderSceneContextInstaller : MonoInstaller<LoaderSceneContextInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<TermsPopupController>()
                .AsTransient();
        }
    }
}
