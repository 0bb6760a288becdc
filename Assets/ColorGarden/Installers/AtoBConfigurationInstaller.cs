/*
 * Makes a serialized AtoBConfiguration asset available to dependency injection. The asset menu
 * entry creates the installer, and InstallBindings binds that exact configuration instance.
 */
using Infra.AtoB;
using UnityEngine;
using Zenject;

namespace ColorGarden.Installers
{
    [CreateAssetMenu(fileName = "AtoBConfigurationInstaller", menuName = "Installers/A to B Configuration Installer")]
    public class AtoBConfigurationInstaller : ScriptableObjectInstaller<AtoBConfigurationInstaller>
    {
        [SerializeField] private AtoBConfiguration _configuration;

        public override void InstallBindings()
        {
            Container.BindInstance(_configuration);
        }
    }
}
