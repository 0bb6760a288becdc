/*
 * Saved progress for one tile: stars, purchase and share flags, coins spent and the set of colored
 * blocks, stored as packed integers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Model
{
    [Serializable]
    public class TileState
    {
        public string MapId;
        public int X;
        public int Y;
        public int EarnedStars { get; set; }
        public bool IsBoughtByEnergy { get; set; }
        public bool DidShare { get; set; }
        public double CoinsSpent { get; set; }
        public int CompletedHight { get; set; }
        public HashSet<int> ColoredBlocks = new HashSet<int>();

        public static string GetKey(string mapId, Vector2Int coords)
        {
            // Example: map "forest" with coords (2, 5) gives "forest_2_5".
            return $"{mapId}_{coords.x}_{coords.y}";
        }

        public string GetTileStateKey()
        {
            return GetKey(MapId, new Vector2Int(X, Y));
        }

        public bool IsBlockColored(Vector3Int coord)
        {
            return ColoredBlocks.Contains(Encode(coord));
        }

        public void AddColoredBlock(Vector3Int coord)
        {
            ColoredBlocks.Add(Encode(coord));
        }

        private static int Encode(Vector3Int coord)
        {
            // Packs x + 256*z + 65536*y, so (x 3, y 2, z 1) gives 131331. Codes are distinct only
            // while x and z stay within 0..255.
            return (coord.y * 256 + coord.z) * 256 + coord.x;
        }
    }
}
