/*
 * Scene singleton that exposes the injected model as GameModel, steps between worlds, relays
 * decoration-complete and star-prize triggers, and sets the world navigation title on each map
 * load. It subscribes to map loads in InternalInit and unsubscribes on destroy.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Model;
using UnityEngine;
using Zenject;

namespace Assets.Scripts
{
    public class GameLogic : MonoSingleton<GameLogic>, ColorGarden.IGameLogicView
    {
        [Inject] private IGameModel _gameModel;

        public event Action DecorationsCompleted;
        public event Action<Vector2Int, bool> LoadTileRequest;

        public GameModel GameModel => (GameModel)_gameModel;

        public void NavigateWorld(NavigationButtonSign direction)
        {
            var maps = GameModel.GameData.maps;
            // The direction's int value is added to the current index, and adding maps.Count keeps
            // the sum non-negative before wrapping. Example: 3 maps, index 0 and a direction of -1
            // give (0 - 1 + 3) % 3 = 2.
            var index = (maps.IndexOf(GameModel.CurrentMapDescription) + (int)direction + maps.Count) % maps.Count;
            GameModel.LoadWorld(maps[index].id);
        }

        public void TriggerDecorationsComplete()
        {
            DecorationsCompleted?.Invoke();
        }

        public void TriggerStarsPrizeReach(int prizeAmount, TileBlockView block)
        {
            // GameManager turns the prize into one single-star flight per point, starting at the
            // block.
            GameManager.instance.FlyStars(prizeAmount, block.transform);
        }

        protected override void InternalInit()
        {
            GameModel.OnMapDataIsLoaded += OnMapDataIsLoaded;
        }

        protected override void InternalOnDestroy()
        {
            GameModel.OnMapDataIsLoaded -= OnMapDataIsLoaded;
        }

        private void OnMapDataIsLoaded(MapDescription map)
        {
            GameUIManager.instance.WorldNavBarTitel = map.name;
        }
    }
}
