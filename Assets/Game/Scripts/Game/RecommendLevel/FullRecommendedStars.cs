/*
 * Recommendation strategy that gives the full 3 stars when the remaining blocks are affordable
 * with the current paid coins, and 0 otherwise.
 */
namespace Game.Scripts.Game.RecommendLevel
{
    public class FullRecommendedStars : IRecommendWay
    {
        public int RecommendedStarsAmount { get; set; }

        private readonly double _currentPaidCoinsAmount;
        private readonly long _decorationCost;
        private readonly int _maxRecommendedStars = 3;

        public FullRecommendedStars(double currentPaidCoinsAmount, long decorationCost)
        {
            _currentPaidCoinsAmount = currentPaidCoinsAmount;
            _decorationCost = decorationCost;
        }

        public void CalculateRecommendedStars(int remainingBlocks)
        {
            var totalLevelPrice = _decorationCost * remainingBlocks;

            // The check is strict. Cost 50 with 4 blocks is 200, so 250 coins give 3 stars, but
            // exactly 200 give 0.
            RecommendedStarsAmount = totalLevelPrice < _currentPaidCoinsAmount ? _maxRecommendedStars : 0;
        }
    }
}
