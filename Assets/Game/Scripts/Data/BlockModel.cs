/*
 * Mutable record of a block's type, count and name; BlockPrizeView displays the count.
 */
namespace Game.Scripts.Data
{
    public class BlockModel
    {
        public int Type { get; set; }

        public int Count { get; set; }

        public string Name { get; set; }
    }
}
