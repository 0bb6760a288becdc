/*
 * Data for a tile start event: map id, tile id, tile cost and VIP flag.
 */
namespace ColorGarden
{
    public class TileStartedEventData
    {
        public string MapId { get; set; }
        public int TileCost { get; set; }
        public string TileId { get; set; }
        public bool IsVip { get; set; }
    }
}
