/*
 * Game configuration asset that extends BaseGameConfiguration with a daily reward amount and a
 * minimum and maximum tile count for stars. Each field is written to JSON through JsonProperty.
 */
using Assets.Core.HyperEngine.Scripts.Engine.Config;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Game.Scripts.Data
{
    [CreateAssetMenu(fileName = "New BELBEREL game configuration", menuName = "Hyper Engine/BELBEREL configuration file", order = 90)]
    public class BELBERELConfig : BaseGameConfiguration
    {
        [JsonProperty]
        public int DailyReward = 100;

        [JsonProperty]
        public int MinTilesForStars = 50;

        [JsonProperty]
        public int MaxTilesForStars = 80;
    }
}
