/*
 * Makes the CommunicationSettings asset assigned in the inspector injectable by binding that exact
 * instance. The asset menu entry lets the installer be created as a project asset.
 */
using ColorGarden.Communication;
using UnityEngine;
using Zenject;

namespace ColorGarden.Installers
{
    [CreateAssetMenu(fileName = "CommunicationSettingsInstaller",
        menuName = "Installers/CommunicationSettingsInstaller")]
    public class CommunicationSettingsInstaller : ScriptableObjectInstaller<CommunicationSettingsInstaller>
    {
        [SerializeField] private CommunicationSettings _settings;
        
        public override void InstallBindings()
            => Container.BindInstance(_settings);
    }
}
