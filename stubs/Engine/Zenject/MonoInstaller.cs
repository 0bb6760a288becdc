// Stands in for Zenject's MonoInstaller (installer component placed on a context's GameObject).
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour, IInstaller
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container => _container;

        public abstract void InstallBindings();
    }
}
