/*
 * Inspector-editable asset of economy tunables. It holds starting coins and energy, energy refill
 * amounts and caps, coin harvesting periods and offline limits, and the RV amounts, per-day limits
 * and respawn time.
 */
using UnityEngine;

namespace Game.Scripts.Data
{
    [CreateAssetMenu(fileName = "GameResources Config")]
    public class GameResourcesConfig : ScriptableObject
    {
        public int StartCoinsPerPeriod;

        [Tooltip("How many energy we receive per Duration")]
        public int EnergyRewardPerDuration = 3;

        public float EnergyTimerPeriod = 0.01f;

        public int StartEnergy = 5;

        public int StartCoinsForNewUsers = 500;

        [Tooltip("Period after which accumulate paid coins (in hours)")]
        public float HarvestingCoinsPeriod = 24;
        
        public float HarvestingCoinsUpdateUIPeriod = 0.016666668f;

        [Tooltip("During offline user don't get full paid coins amount")]
        public float OfflinePaidCoinsMultiplier = 0.8f;

        public int MaxOfflineHoursGainCap = 4;

        public int MaxEnergyAmount = 12;

        public int AddEnergyPerRV = 1;

        public long CollectCoinsRVMultiplier = 2;

        public int EnergyRVLimitPerDay = 5;

        public int HarvestingCoinsRVLimitPerDay = 5;
        
        public int RVRespawnTimeHours = 24;

        public int SharePrizeAmount = 50;
    }
}
