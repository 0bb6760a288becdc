/*
 * Binds ILoadingScreenView to a component on an instance of the assigned prefab. With AsSingle the
 * prefab is instantiated once, and that one view is shared by every consumer.
 */
using UnityEngine;
using Zenject;

namespace ColorGarden.Installers
{
    public class ProjectContextPrefabInstaller : MonoInstaller
    {
        [SerializeField]
        private GameObject _loadingScreenPrefab = default;

        public override void InstallBindings()
        {
            Container
                .Bind<ILoadingScreenView>()
                .FromComponentInNewPrefab(_loadingScreenPrefab)
                .AsSingle();
        }
    }
}
