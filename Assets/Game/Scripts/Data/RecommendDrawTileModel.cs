/*
 * Mutable pair of a tile name and an integer weight.
 */
namespace Game.Scripts.Data
{
    public class RecommendDrawTileModel
    {
        public string Name { get; set; }

        public int Weight { get; set; }
    }
}
