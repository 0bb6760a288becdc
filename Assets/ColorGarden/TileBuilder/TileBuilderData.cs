/*
 * Carries the tile builder's argument: the chosen tile's grid position and whether opening it
 * spends energy.
 */
using UnityEngine;

namespace ColorGarden.TileBuilder
{
    public class TileBuilderData
    {
        public Vector2Int LevelPlacement { get; set; }
        public bool SpendEnergy { get; set; }

        public TileBuilderData(Vector2Int levelPlacement, bool spendEnergy)
        {
            LevelPlacement = levelPlacement;
            SpendEnergy = spendEnergy;
        }
    }
}
