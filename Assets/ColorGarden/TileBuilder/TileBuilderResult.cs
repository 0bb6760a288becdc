/*
 * Empty result that the tile builder completes with when its session ends.
 */
namespace ColorGarden.TileBuilder
{
    public class TileBuilderResult
    {
    }
}
