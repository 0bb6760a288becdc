// Stands in for Zenject's ScriptableObjectInstaller<TDerived> (installer asset carrying settings).
using UnityEngine;

namespace Zenject
{
    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObject, IInstaller
        where TDerived : ScriptableObjectInstaller<TDerived>
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container => _container;

        public abstract void InstallBindings();
    }
}
