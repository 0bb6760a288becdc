/*
 * Scene component that starts the injected game initializer from Unity's Start, once Zenject has
 * filled the field.
 */
using Infra.Core;
using UnityEngine;
using Zenject;

namespace ColorGarden.Initialization
{
    public class GameEntryPoint : MonoBehaviour
    {
        [Inject] private IGameInitializer _gameInitializer;

        private void Start()
            => _gameInitializer.Run();
    }
}
