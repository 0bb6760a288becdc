/*
 * Binds the serialized LoggerConfiguration instance, so constructors that take that type, such as
 * GameInitializer's, receive this asset.
 */
using Infra.Logging;
using UnityEngine;
using Zenject;

namespace ColorGarden.Installers
{
    [CreateAssetMenu(fileName = "LoggerConfigurationInstaller", menuName = "Installers/LoggerConfigurationInstaller")]
    public class LoggerConfigurationInstaller : ScriptableObjectInstaller<LoggerConfigurationInstaller>
    {
        [SerializeField] private LoggerConfiguration _loggerConfiguration;
        
        public override void InstallBindings()
            => Container.BindInstance(_loggerConfiguration);
    }
}
