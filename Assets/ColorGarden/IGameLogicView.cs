/*
 * Extends the base game logic view with a tile load request event, world navigation, and triggers
 * for completed decorations and reached star prizes.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using UnityEngine;

namespace ColorGarden
{
    public interface IGameLogicView : Assets.Scripts.IGameLogicView
    {
        event Action<Vector2Int, bool> LoadTileRequest;

        void NavigateWorld(NavigationButtonSign direction);
        void TriggerDecorationsComplete();
        void TriggerStarsPrizeReach(int prizeAmount, TileBlockView block);
    }
}
