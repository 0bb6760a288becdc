/*
 * Builds and tracks the block views of one tile, layer by layer, and keeps per-type, per-layer
 * counts of blocks not yet colored. BuildAllBlocksForTile clears the previous set and instantiates
 * a view for each non-empty cell; callers then decrement counts with ReduceRequirementOfType and
 * query IsCompletedBlock. Activation and highlighting read the current layer from GameLogic's
 * model, and block clicks are re-raised as this manager's own events. The block library is loaded
 * in InternalInit, so lookups require Awake to have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.BELBEREL_Engine.Scripts.EtoE2Migration;
using Game.Scripts.Model;
using UnityEngine;

namespace Assets.Scripts
{
    public class BlockManager : MonoSingleton<BlockManager>
    {
        [SerializeField] private TileBlockView _blockPrefab;
        [SerializeField] private Transform _blocksContainer;
        [SerializeField] private Sprite _emptyTile;
        [SerializeField] private Sprite _empty2x2Tile;

        private readonly List<TileBlockView> _blocks = new List<TileBlockView>();
        /// <summary>
        /// Keyed by (block id, layer); the value is how many blocks of that id on that layer are
        /// still uncolored.
        /// </summary>
        private readonly Dictionary<(int blockId, int layer), int> _remainingBlocks = new Dictionary<(int blockId, int layer), int>();
        private BlocksLib _blocksLib;

        public event Action<DraggbleObject> BlockClicked;
        public event Action<DraggbleObject> BlockPointerDown;

        public IEnumerable<BlockData> BlocksMetadata => _blocksLib.BlockList;
        public Sprite EmptyTile => _emptyTile;
        public Sprite Empty2x2Tile => _empty2x2Tile;

        /// <summary>
        /// Requires GameLogic.instance to be alive whenever activation or highlighting runs.
        /// </summary>
        private int CurrentLayer => GameLogic.instance.GameModel.CurrentYHeight;

        public BlockData GetBlockData(int id)
        {
            // First throws InvalidOperationException when no library entry has the id.
            return _blocksLib.BlockList.First(b => b.Id == id);
        }

        public void BuildAllBlocksForTile(TileMapData tile, TileState state)
        {
            // Old views and counts are dropped, so counts always describe the tile built last.
            Clear();
            for (int layer = 0; layer < tile.Height; layer++)
            {
                // Keys of the layer's grouped blocks in the order GetTileBlocksOrdered returns; a
                // block's position in this list is the first argument to Init.
                var ordered = tile.GetTileBlocksOrdered(layer).Select(g => g.Key).ToList();
                for (int x = 0; x < tile.Width; x++)
                for (int z = 0; z < tile.Depth; z++)
                {
                    var placement = tile.GetBlock(x, layer, z);
                    // Id 0 is an empty cell, which gets no view and no count.
                    if (placement.Id == 0)
                    {
                        continue;
                    }

                    var coord = new Vector3Int(x, layer, z);
                    var completed = state.IsBlockColored(coord);
                    var data = GetBlockData(placement.Id);
                    var position = GetBlockPosition(coord, placement);

                    var block = Instantiate(_blockPrefab, _blocksContainer);
                    block.name = $"Block_{x}_{layer}_{z}";
                    block.Coord = coord;
                    // Layers above the saved completed height start hidden.
                    block.gameObject.SetActive(layer <= state.CompletedHight);
                    block.Init(ordered.IndexOf(placement.Id), position, data, data.GetRandomSprite(), completed);
                    block.SetColorPosition(position);
                    block.Clicked += OnBlockClicked;
                    block.PointerDown += OnBlockPointerDown;
                    _blocks.Add(block);

                    // A missing key leaves remaining at 0, so colored blocks still create their
                    // key at 0. Example: two uncolored and one colored block of one id on layer 0
                    // store 2.
                    _remainingBlocks.TryGetValue((placement.Id, layer), out var remaining);
                    _remainingBlocks[(placement.Id, layer)] = completed ? remaining : remaining + 1;
                }
            }
        }

        public bool ReduceRequirementOfType(int blockId, int layer)
        {
            // Pre-decrements and reports whether the count just reached zero; a pair that was
            // never built throws KeyNotFoundException, and a call past zero goes negative and
            // returns false.
            return --_remainingBlocks[(blockId, layer)] == 0;
        }

        public bool IsCompletedBlock(int blockId, int layer)
        {
            // True once every block of the pair is colored; an unknown pair throws
            // KeyNotFoundException.
            return _remainingBlocks[(blockId, layer)] == 0;
        }

        public void ActivateTilesByType(int blockId)
        {
            // Only switches matches on; blocks already active elsewhere keep their state.
            foreach (var block in _blocks.Where(b => b.Coord.y == CurrentLayer && b.Id == blockId))
            {
                block.IsActive = true;
            }
        }

        public void HighlightTilesByType(int blockId)
        {
            foreach (var block in _blocks)
            {
                // Every block is updated, so current-layer matches turn on and all others turn
                // off.
                block.SetHighlight(block.Coord.y == CurrentLayer && block.Id == blockId);
            }
        }

        public void SetRowVisibility(int layer, bool visible)
        {
            foreach (var block in _blocks.Where(b => b.Coord.y == layer))
            {
                block.IsActive = visible;
            }
        }

        public void Show(bool show)
        {
            _blocksContainer.gameObject.SetActive(show);
        }

        protected override void InternalInit()
        {
            // Reads the "BlocksLib" TextAsset from Resources into a fresh instance; GetBlockData
            // and BlocksMetadata depend on it.
            _blocksLib = ScriptableObject.CreateInstance<BlocksLib>();
            _blocksLib.FromJson = Resources.Load<TextAsset>("BlocksLib");
            _blocksLib.DeserializeFromJson();
        }

        protected override void InternalOnDestroy()
        {
        }

        private static Vector3 GetBlockPosition(Vector3Int coord, BlockPlacementData placement)
        {
            // Isometric projection: x shifts right and z shifts left by half a block width; x and
            // z each rise a quarter block height, and each layer rises half. Example: (1,0,0) with
            // zero offsets gives (FreeBlockWidth/2, FreeBlockHeight/4).
            var x = (coord.x - coord.z) * BlockPlacementData.FreeBlockWidth / 2f + placement.XOffset;
            var y = (coord.x + coord.z) * BlockPlacementData.FreeBlockHeight / 4f
                    + coord.y * BlockPlacementData.FreeBlockHeight / 2f + placement.YOffset;
            return new Vector3(x, y, 0f);
        }

        private void Clear()
        {
            foreach (var block in _blocks)
            {
                // Unity defers Destroy to the end of the frame, while the list and counts below
                // are emptied at once.
                Destroy(block.gameObject);
            }

            _blocks.Clear();
            _remainingBlocks.Clear();
        }

        private void OnBlockClicked(DraggbleObject block)
        {
            // Re-raised so that listeners subscribe once here rather than on each rebuilt view.
            BlockClicked?.Invoke(block);
        }

        private void OnBlockPointerDown(DraggbleObject block)
        {
            BlockPointerDown?.Invoke(block);
        }
    }
}
