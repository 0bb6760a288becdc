/*
 * Result of a coins video reward, holding the coin amount granted.
 */
using Infra.AdVideoReward;

namespace ColorGarden.VideoReward {
    public class CoinsRewardResult: IVideoRewardResult {
        public float CoinsRewardValue { get; set; }
    }
}
