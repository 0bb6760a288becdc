/*
 * Holds the current recommendation strategy, which must be set before either member is used.
 * ExecuteRecommendWay recalculates it, and RecommendedStarsAmount reads its last result.
 */
namespace Game.Scripts.Game.RecommendLevel
{
    public class RecommendedStarsManager
    {
        public IRecommendWay RecommendStarsWay { private get; set; }

        public int RecommendedStarsAmount => RecommendStarsWay.RecommendedStarsAmount;

        public void ExecuteRecommendWay(int remainingBlocks)
        {
            RecommendStarsWay.CalculateRecommendedStars(remainingBlocks);
        }
    }
}
