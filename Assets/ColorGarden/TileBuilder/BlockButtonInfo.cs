/*
 * Per-button input for BlockSelectorView.SetButtons: the block, its completion flag and its price.
 */
namespace ColorGarden.TileBuilder
{
    public class BlockButtonInfo
    {
        public BlockData BlockData { get; set; }
        public bool IsCompleted { get; set; }
        public long Price { get; set; }
    }
}
