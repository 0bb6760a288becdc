using System.Threading.Tasks;

namespace Infra.AdVideoReward
{
    /// <summary>
    /// Feature-level rewarded ad. ShowVideo resolves true only when the reward was earned.
    /// </summary>
    public interface IVideoReward
    {
        /// <summary>
        /// Можно ли смотреть рекламу
        /// </summary>
        bool CanPlayVideo { get; }

        /// <summary>
        /// Показать рекламу
        /// </summary>
        Task<bool> ShowVideo();
    }
    
    public interface IVideoRewardService
    {
        bool HasRewardedVideoAvailable { get; }
        Task<bool> PlayVideo();
    }
}
