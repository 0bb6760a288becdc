/*
 * Plain event payloads sent by the tile builder: level completion with no data, a layout height
 * change, and a finished block's id.
 */
namespace ColorGarden.TileBuilder
{
    public class LevelCompletedEvent
    {
    }

    public class TileLayoutChangedEvent
    {
        public int LayoutHeight { get; set; }

        public TileLayoutChangedEvent(int layoutHeight)
        {
            LayoutHeight = layoutHeight;
        }
    }

    public class BlockCompletedEvent
    {
        public int BlockId { get; set; }

        public BlockCompletedEvent(int blockId)
        {
            BlockId = blockId;
        }
    }
}
