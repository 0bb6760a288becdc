/*
 * Narrow view of the game model for code that only needs player progress, the last unlocked map,
 * the current tile state and saving.
 */
using Assets.Core.HyperEngine.Scripts.Meta;
using Game.BELBEREL_Engine.Scripts.Data;
using UnityEngine;

namespace Game.Scripts.Model
{
    public interface IGameModel
    {
        PlayerProgressData UserProgression { get; }
        MapData LastUnlockedMapData { get; }

        TileState SetCurrentLevelState(Vector2Int coords);
        void SaveTile(TileState state);
        void SaveUserData();
        void SetUserData(PlayerProgressData data);
    }
}
