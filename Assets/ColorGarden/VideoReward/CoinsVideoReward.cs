/*
 * Video reward whose result carries a coin amount. RewardValue reads and writes the same single
 * result object that Result returns every time, so setting RewardValue changes the value Result
 * reports.
 */
using Infra.AdVideoReward;
using Infra.Core;

namespace ColorGarden.VideoReward
{
    public class CoinsVideoReward : VideoRewardBase<CoinsRewardResult>
    {
        private readonly CoinsRewardResult _result = new CoinsRewardResult();
        public override int PlayCountPerDate { get; set; }
        public override CoinsRewardResult Result => _result;

        public float RewardValue {
            get => _result.CoinsRewardValue;
            set => _result.CoinsRewardValue = value;
        }
        
        public CoinsVideoReward(ILocalStorage localStorage, IVideoRewardService videoRewardService) : base(localStorage, videoRewardService)
        {
        }
    }
}
