/*
 * Serializable placement of one block: its id, its X and Y offsets, and an optional variation that
 * stays null until assigned.
 */
using System;

namespace Game.BELBEREL_Engine.Scripts.Data
{
    [Serializable]
    public class BlockPlacementData
    {
        public const int FreeBlockWidth = 256;
        public const int FreeBlockHeight = 296;

        public int Id;
        // set each block offset of 2D canvas
        public float XOffset;
        public float YOffset;
        public int? Variation;

        public BlockPlacementData(int id)
        {
            Id = id;
        }
    }
}
