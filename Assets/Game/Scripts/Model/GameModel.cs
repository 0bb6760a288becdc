/*
 * Holds the loaded map, the tile being played and its saved state, and derives counts and star
 * values from a tile's 3D block grid. Map data is loaded lazily from JSON resources and cached by
 * id. LoadWorld must run before SetCurrentLevelState, which must run before the current-level
 * queries. Tile state lives in the player progress dictionary and is persisted through
 * PlayerProgression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Data;
using Game.Scripts.Game.RecommendLevel;
using Infra.Core;
using JellyTools.Utils;
using UnityEngine;

namespace Game.Scripts.Model
{
    public class GameModel : IGameModel
    {
        private const int MaxStars = 3;

        /// <summary>
        /// Cache of deserialized maps keyed by map id, filled on first request.
        /// </summary>
        private readonly Dictionary<string, MapData> _maps = new Dictionary<string, MapData>();

        public GameModel(GameData gameData, GameResourcesConfig resourcesConfig, ILocalStorage localStorage)
        {
            GameData = gameData;
            PlayerProgression.Initialize(localStorage, resourcesConfig);
        }

        public event Action<MapDescription> OnMapDataIsLoaded;

        public GameData GameData { get; }
        public MapData CurrentMapData { get; private set; }
        public MapDescription CurrentMapDescription { get; private set; }
        public TileState CurrentLevelState { get; private set; }
        public TileMapData CurrenLevelData { get; private set; }
        public int CurrentYHeight { get; set; }
        public int CurrentTiles { get; set; }

        public PlayerProgressData UserProgression => PlayerProgression.GetPlayerProgress();

        public MapDescription LastUnlockedMapDescription =>
            GameData.maps.Last(m => GetRequiredStars(m) <= UserProgression.StarsCollected);

        public MapData LastUnlockedMapData => GetMapData(LastUnlockedMapDescription.id);

        public MapData GetMapData(string mapId)
        {
            if (!_maps.TryGetValue(mapId, out var map))
            {
                // First throws if no map description has this id.
                var description = GameData.maps.First(m => m.id == mapId);
                map = JsonUtil.Deserialize<MapData>(Resources.Load<TextAsset>("Maps/" + description.name).text);
                _maps[mapId] = map;
            }

            return map;
        }

        public int GetRequiredStars(MapDescription map)
        {
            return GetMapData(map.id).StarsToUnlock;
        }

        public void LoadWorld(string mapId)
        {
            CurrentMapDescription = GameData.maps.First(m => m.id == mapId);
            CurrentMapData = GetMapData(mapId);
            UserProgression.LastMapPlayed = mapId;
            PlayerProgression.SavePlayerProgress();
            OnMapDataIsLoaded?.Invoke(CurrentMapDescription);
        }

        public TileMapData GetCurrentTileData(int x, int y)
        {
            return CurrentMapData._tiles[x, y];
        }

        public TileMapData GetCurrentTileData(Vector2Int coords)
        {
            return GetCurrentTileData(coords.x, coords.y);
        }

        public TileMapData GetTileMapData(string mapName, int x, int y)
        {
            return GetMapData(mapName)._tiles[x, y];
        }

        public TileState GetTileState(string mapId, Vector2Int coords)
        {
            // A missing state yields a fresh, unsaved TileState for those coordinates.
            return UserProgression.TileStates.TryGetValue(TileState.GetKey(mapId, coords), out var state)
                ? state
                : new TileState { MapId = mapId, X = coords.x, Y = coords.y };
        }

        public TileState SetCurrentLevelState(Vector2Int coords)
        {
            // The key uses CurrentMapData.Name as the map id.
            CurrentLevelState = GetTileState(CurrentMapData.Name, coords);
            // Storing the object right away means later changes to CurrentLevelState, such as
            // added colored blocks, are already in progress data before any save.
            UserProgression.TileStates[CurrentLevelState.GetTileStateKey()] = CurrentLevelState;
            CurrenLevelData = GetCurrentTileData(coords);
            return CurrentLevelState;
        }

        public int GetAllBlocksForHeightLevel(int y, TileMapData tile)
        {
            return GetLayerBlocks(y, tile).Count();
        }

        public int GetCurrentLevelAllRemainingBlocksForHeightLevel(int y)
        {
            return GetLayerBlocks(y, CurrenLevelData).Count(c => !CurrentLevelState.IsBlockColored(c));
        }

        public bool IsHalfOfRowAlreadyCompleted()
        {
            var all = GetAllBlocksForHeightLevel(CurrentYHeight, CurrenLevelData);
            // Uses integer halving: with 7 blocks and CurrentTiles 3, 4 >= 3 returns true.
            return all - CurrentTiles >= all / 2;
        }

        public float CalculateStarProgression()
        {
            var blocks = GetTileBlocks(CurrenLevelData).ToList();
            // Fraction of non-empty blocks colored, from 0 to 1; a tile with no blocks gives NaN.
            return (float)blocks.Count(CurrentLevelState.IsBlockColored) / blocks.Count;
        }

        public void UpdateEarnedStarsAndHarvesting(int stars)
        {
            var rewards = CurrenLevelData.HarvestingRewards;
            // Only stars above those already earned add bonus, and only as far as the rewards go.
            // Example: earned 1, new 3 and rewards [5, 10, 20] adds 30; repeating the call adds
            // nothing.
            for (int star = CurrentLevelState.EarnedStars + 1; star <= stars && star <= rewards.Length; star++)
            {
                UserProgression.HarvestingCoinsBonus += rewards[star - 1];
            }

            // The stored count is replaced by stars even when it is lower.
            CurrentLevelState.EarnedStars = stars;
            SaveTile(CurrentLevelState);
        }

        public int GetRecommendedStarsAmountForLevel(TileMapData tile, TileState state)
        {
            if (state.EarnedStars == MaxStars)
            {
                return MaxStars;
            }

            var coins = UserProgression.GameWealth.PaidCoins.Amount;
            // First try: a recommendation from coins, decoration cost and the number of uncolored
            // blocks at or above DECORATION_HEIGHT.
            var manager = new RecommendedStarsManager { RecommendStarsWay = new FullRecommendedStars(coins, tile.DecorationCost) };
            var remainingDecorations = GetTileBlocks(tile).Count(c => c.y >= TileMapData.DECORATION_HEIGHT && !state.IsBlockColored(c));
            manager.ExecuteRecommendWay(remainingDecorations);
            if (manager.RecommendedStarsAmount > 0)
            {
                return manager.RecommendedStarsAmount;
            }

            var firstDecorationLayer = GetLayerBlocks(TileMapData.DECORATION_HEIGHT, tile).ToList();
            // Blocks still needed to reach half of the first decoration layer: 9 blocks with 2
            // colored gives 9 / 2 - 2 = 2; negative values are passed as 0.
            var toHalf = firstDecorationLayer.Count / 2 - firstDecorationLayer.Count(state.IsBlockColored);
            manager.RecommendStarsWay = new SecondRecommendedStar(coins, tile.DecorationCost);
            manager.ExecuteRecommendWay(Math.Max(0, toHalf));
            return manager.RecommendedStarsAmount;
        }

        public Dictionary<int, int> GetMissingBlocks(TileState state, TileMapData tile)
        {
            // Maps each block id to how many of its blocks are still uncolored; a fully colored
            // tile gives an empty dictionary.
            return GetTileBlocks(tile).Where(c => !state.IsBlockColored(c)).GroupBy(tile.GetBlockId).ToDictionary(g => g.Key, g => g.Count());
        }

        public void SaveTile(TileState state)
        {
            UserProgression.TileStates[state.GetTileStateKey()] = state;
            PlayerProgression.SavePlayerProgress();
        }

        public void SaveUserData()
        {
            PlayerProgression.SavePlayerProgress();
        }

        public void SetUserData(PlayerProgressData data)
        {
            PlayerProgression.SetPlayerProgress(data);
        }

        private static IEnumerable<Vector3Int> GetTileBlocks(TileMapData tile)
        {
            // Layers are visited from y 0 upward.
            return Enumerable.Range(0, tile.Height).SelectMany(y => GetLayerBlocks(y, tile));
        }

        private static IEnumerable<Vector3Int> GetLayerBlocks(int y, TileMapData tile)
        {
            // Any y at or above Height yields nothing.
            if (y >= tile.Height)
            {
                yield break;
            }

            for (int x = 0; x < tile.Width; x++)
            for (int z = 0; z < tile.Depth; z++)
            {
                // Id 0 marks an empty cell, which is skipped.
                if (tile._blocks[x, y, z].Id != 0)
                {
                    yield return new Vector3Int(x, y, z);
                }
            }
        }
    }
}
