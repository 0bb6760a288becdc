/*
 * Serializable three-dimensional grid of block placements for one tile, along with its costs, VIP
 * flag and harvesting rewards. GenerateNewTile builds a fully populated grid. The Get and Set
 * methods read and write cells by x, layer y and z. GetTileBlocksOrdered joins one layer with
 * BlockManager's block metadata and returns that layer's blocks grouped by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Newtonsoft.Json;
using UnityEngine;

namespace Game.BELBEREL_Engine.Scripts.Data
{
    [Serializable]
    public class TileMapData
    {
        public const int DECORATION_HEIGHT = 2; // Top 2 layer's is decoration 
        public int Order; // Tile Order from start
        public int Width; // Tile width
        public int Depth; // Tile height
        public int Height; // Tile layer count
        /// <summary>
        /// Indexed [x, y, z] with sizes Width, Height and Depth, so y selects the layer.
        /// </summary>
        [JsonProperty]
        public BlockPlacementData[,,] _blocks; // Virtual block markup
        public bool IsVIP;
        public int EnergyCost;
        public long DecorationCost;
        /// <summary>
        /// Free space is DECORATION_HEIGHT - HarvestingRewards.Length
        /// Example: DECORATION_HEIGHT = 3; HarvestingRewards = [ 100, 200 ];
        /// Available harvesting slots at the end of the tile: 1 (= 3 - 2)
        /// </summary>
        public int[] HarvestingRewards;

        public int GetBlockId(Vector3Int coordinate)
        {
            return GetBlockId(coordinate.x, coordinate.y, coordinate.z);
        }
        
        /// <summary>
        /// Get block ID and check if it is decorations.
        /// </summary>
        /// <param name="yHeight"> Block layer number</param>
        /// <returns>Blocks ordered with decoration blocks at end</returns>
        public List<IGrouping<int, BlockData>> GetTileBlocksOrdered(int yHeight)
        {
            BlockPlacementData block;
            
            var blocksInfo = new List<BlockData>();
            
            for (int x = 0; x < Width; x++)
            for (int z = 0; z < Depth; z++)
            {
                block = _blocks[x, yHeight, z];

                // Cells with Id 0 are empty and skipped. Any other id must exist in
                // BlocksMetadata, because First throws when nothing matches.
                if (block.Id == default) continue;
                
                // Get blocks metadata by block ID 
                var blockInfo = BlockManager.instance.BlocksMetadata
                    .First(b => b.Id == block.Id);
                
                blocksInfo.Add(blockInfo);
            }

            // Non-decoration blocks come first, then non-VIP before VIP, then by id. GroupBy keeps
            // that order, and each group's size is the number of cells on the layer that use that
            // id. For example, ids 5, 3, 5 give group 3 with one block, then group 5 with two.
            return blocksInfo.OrderBy(b => b.IsDecoration)
                .ThenBy(b => b.IsVIP)
                .ThenBy(b => b.Id)
                .GroupBy(b => b.Id)
                .ToList();
        }

        public BlockPlacementData GetBlock(Vector3Int coords)
        {
            return _blocks[coords.x, coords.y, coords.z];
        }

        public BlockPlacementData GetBlock(int x, int y, int z)
        {
            return _blocks[x, y, z];
        }

        public int GetBlockId(int x, int y, int z)
        {
            return _blocks[x, y, z].Id;
        }

        public void SetBlockId(int id, Vector3Int coordinate)
        {
            SetBlockId(id, coordinate.x, coordinate.y, coordinate.z);
        }

        public void SetBlockId(int id, int x, int y, int z)
        {
            // A missing cell is created on demand, and the next line replaces the constructor
            // argument with id.
            if (_blocks[x, y, z] == null) _blocks[x, y, z] = new BlockPlacementData(z);
            _blocks[x, y, z].Id = id;
        }

        public static TileMapData GenerateNewTile(int width, int depth, int height, int defaultBlock = 1)
        {
            var tileMap = new TileMapData { Depth = depth, Height = height, Width = width };

            tileMap._blocks = new BlockPlacementData[width, height, depth];
            try
            {
                for (int x = 0; x < width; x++)
                    for (int y = 0; y < height; y++)
                        for (int z = 0; z < depth; z++)
                            tileMap._blocks[x, y, z] = new BlockPlacementData(defaultBlock);
            }
            catch (Exception e)
            {
                // The exception is written to the console and then rethrown unchanged to the
                // caller.
                Console.WriteLine(e);
                throw;
            }

            return tileMap;
        }
    }
}
