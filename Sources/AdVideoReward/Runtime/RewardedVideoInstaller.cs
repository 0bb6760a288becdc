/*
 * Zenject ScriptableObject installer that binds its serialized RewardedVideoSettings instance,
 * which IronSourceService takes in its constructor.
 */
using UnityEngine;
using Zenject;

namespace Infra.AdVideoReward
{
    [CreateAssetMenu(
        fileName = "RewardedVideoInstaller",
        menuName = "Installers/RewardedVideoInstaller")]
    public class RewardedVideoInstaller : ScriptableObjectInstaller<RewardedVideoInstaller>
    {
        [SerializeField] private RewardedVideoSettings _settings;
        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
        }
    }

    [System.Serializable]
    public class RewardedVideoSettings
    {
        public string ISAndroidAppKey;
        public string ISIOSAppKey;
        public string ISUserId;

        public string SoomlaAppKey;
        /// <summary>
        /// Derived from the build type rather than serialized, so integration validation runs in
        /// development builds only.
        /// </summary>
        public bool Validate => Debug.isDebugBuild; 
    }
}
