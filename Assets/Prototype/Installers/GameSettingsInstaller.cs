/*
 * Zenject installer asset that binds four configuration objects as instances: game resources,
 * end-drag events, VIP subscription and store purchases. Consumers inject each one by its own
 * type. The objects are assigned in the asset's inspector and bound as they are.
 */
using Game.Scripts.Data;
using ColorGarden;
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "GameSettingsInstaller", menuName = "Installers/GameSettingsInstaller")]
public class GameSettingsInstaller : ScriptableObjectInstaller<GameSettingsInstaller>
{
    [SerializeField]
    GameResourcesConfig _gameResourcesConfig;

    [SerializeField]
    EndDragEventConfig _endDragEventConfig;

    [SerializeField]
    VipSubscriptionConfig _vipSubscriptionConfig;
    
    
    [SerializeField]
    PurchaseStoreConfig _purchaseStoreConfig;
    
    public override void InstallBindings()
    {
        Container.BindInstance(_gameResourcesConfig);
        Container.BindInstance(_endDragEventConfig);
        Container.BindInstance(_vipSubscriptionConfig);
        Container.BindInstance(_purchaseStoreConfig);
    }
}
