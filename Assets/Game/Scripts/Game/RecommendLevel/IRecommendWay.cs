/*
 * Strategy that computes a recommended star count from remaining blocks.
 */
namespace Game.Scripts.Game.RecommendLevel
{
    public interface IRecommendWay
    {
        int RecommendedStarsAmount { get; set; }

        void CalculateRecommendedStars(int remainingBlocks);
    }
}
