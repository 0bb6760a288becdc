/*
 * Serializable map content deserialized from JSON by GameModel: unlock star threshold, product
 * prices and a 2D tile grid indexed [x, y].
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Game.RVSystem;

namespace Game.BELBEREL_Engine.Scripts.Data
{
    [Serializable]
    public class MapData
    {
        public string Name;
        public int StarsToUnlock;
        public CoinsRVSystem CoinsRvSystem;
        public Dictionary<string, string> ProductPrices;
        public TileMapData[,] _tiles;
    }
}
