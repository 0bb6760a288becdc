/*
 * Binds the AudioList assigned on this asset as an injectable instance, so code that asks for
 * AudioList gets these sounds.
 */
using Infra.AudioManager;
using UnityEngine;
using Zenject;

namespace ColorGarden.Installers
{
    [CreateAssetMenu(fileName = "SoundsInstaller", menuName = "Installers/Sounds Installer")]
    public class SoundsInstaller : ScriptableObjectInstaller<SoundsInstaller>
    {
        [SerializeField] private AudioList _sounds;
        
        public override void InstallBindings()
            => Container.BindInstance(_sounds);
    }
}
