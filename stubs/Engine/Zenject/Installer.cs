// Stands in for Zenject's Installer<TDerived> (plain-class installer run from another installer).
namespace Zenject
{
    public abstract class Installer<TDerived> : IInstaller
        where TDerived : Installer<TDerived>
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container => _container;

        public abstract void InstallBindings();

        public static void Install(DiContainer container)
            => container.Instantiate<TDerived>().InstallBindings();
    }
}
