/*
 * Result of an energy video reward, holding the energy amount granted.
 */
using Infra.AdVideoReward;

namespace ColorGarden.VideoReward {
    public class EnergyRewardResult : IVideoRewardResult {
        public float EnergyRewardValue { get; set; }
    }
}
