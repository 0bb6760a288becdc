/*
 * Video reward with no payload. Result has no setter and no initializer here, so it stays null,
 * and only PlayCountPerDate can be set.
 */
using Infra.AdVideoReward;
using Infra.Core;

namespace ColorGarden.VideoReward
{
    public class InterstitialVideoReward : VideoRewardBase<IVideoRewardResult>
    {
        public override int PlayCountPerDate { get; set; }
        public override IVideoRewardResult Result { get; }

        public InterstitialVideoReward(ILocalStorage localStorage, IVideoRewardService videoRewardService) : base(localStorage, videoRewardService)
        {
            
        }
    }
}
