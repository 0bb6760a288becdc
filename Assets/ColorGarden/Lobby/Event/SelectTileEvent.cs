/*
 * Immutable event naming a tile by its grid coordinates and saying whether selecting it spends
 * energy.
 */
using UnityEngine;

namespace ColorGarden.Lobby.Event
{
    public class SelectTileEvent
    {
        public Vector2Int Coords { get; }

        public bool SpendEnergy { get; }

        public SelectTileEvent(Vector2Int coords, bool spendEnergy)
        {
            Coords = coords;
            SpendEnergy = spendEnergy;
        }
    }
}
