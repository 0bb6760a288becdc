/*
 * Tile manager contract with one event, which TileManager raises once a map's tiles are built.
 */
using System;

namespace Assets.Scripts
{
    public interface ITileManager
    {
        event Action MapLoaded;
    }
}
