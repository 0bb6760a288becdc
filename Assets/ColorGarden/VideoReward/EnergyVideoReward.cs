/*
 * Video reward whose result carries an energy amount. RewardValue reads and writes the same single
 * result object that Result returns every time, so setting RewardValue changes the value Result
 * reports.
 */
using Infra.AdVideoReward;
using Infra.Core;

namespace ColorGarden.VideoReward
{
    public class EnergyVideoReward : VideoRewardBase<EnergyRewardResult>
    {
        private EnergyRewardResult _result = new EnergyRewardResult();
        public override int PlayCountPerDate { get; set; }
        public override EnergyRewardResult Result => _result;

        public float RewardValue {
            get => _result.EnergyRewardValue;
            set => _result.EnergyRewardValue = value;
        }
        
        public EnergyVideoReward(ILocalStorage localStorage, IVideoRewardService videoRewardService) : base(localStorage, videoRewardService)
        {
        }
    }
}
