/*
 * Zenject installer asset that parses the assigned JSON text asset into GameData and binds that
 * one instance, so every consumer that injects GameData gets the same parsed object.
 */
using Game.BELBEREL_Engine.Scripts.Data;
using JellyTools.Utils;
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "GameDataInstaller", menuName = "Installers/GameDataInstaller")]
public class GameDataInstaller : ScriptableObjectInstaller<GameDataInstaller>
{
    [SerializeField]
    public TextAsset _gameData;

    GameData _mapsGameData;

    public override void InstallBindings()
    {
        InitGameData();

        Container.BindInstance(_mapsGameData);
    }

    void InitGameData()
    {
        _mapsGameData = JsonUtil.Deserialize<GameData>(_gameData.text);
    }
}
