/*
 * Recommendation strategy that gives 2 stars when the remaining blocks cost less than the current
 * paid coins, and 1 otherwise, so it never returns 0.
 */
namespace Game.Scripts.Game.RecommendLevel
{
    public class SecondRecommendedStar : IRecommendWay
    {
        public int RecommendedStarsAmount { get; set; }

        private readonly double _currentPaidCoinsAmount;
        private readonly long _decorationCost;
        private readonly int _maxRecommendedStars = 2;

        public SecondRecommendedStar(double currentPaidCoinsAmount, long decorationCost)
        {
            _currentPaidCoinsAmount = currentPaidCoinsAmount;
            _decorationCost = decorationCost;
        }

        public void CalculateRecommendedStars(int remainingBlocks)
        {
            var totalLevelPrice = _decorationCost * remainingBlocks;

            // For example, cost 30 with 5 blocks is 150: 151 coins give 2 stars, and 150 coins
            // give 1.
            RecommendedStarsAmount = totalLevelPrice < _currentPaidCoinsAmount ? _maxRecommendedStars : 1;
        }
    }
}
