/*
 * Supplies a render texture for a tile, given its map name and coordinates.
 */
using UnityEngine;

namespace ColorGarden
{
    public interface ITileImageProvider
    {
        RenderTexture GetTileImage(string mapName, Vector2Int coords);
    }
}
