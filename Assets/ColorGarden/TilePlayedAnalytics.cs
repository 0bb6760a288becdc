/*
 * Holds the values recorded for one play of a tile: stars, play length, coins spent, finish state
 * and a block-id-to-count map of missing blocks.
 */
using System.Collections.Generic;

namespace ColorGarden
{
    public class TilePlayedAnalytics
    {
        public int StarsWon { get; set; }
        public string MapId { get; set; }
        public int TotalStarsWon { get; set; }
        public int MissingBlockAmount { get; set; }
        public float PlayLength { get; set; }
        public Dictionary<int, int> MissingBlocks { get; set; }
        public string TileId { get; set; }
        public bool IsVip { get; set; }
        public double CoinsSpend { get; set; }
        public bool IsFinished { get; set; }
    }
}
