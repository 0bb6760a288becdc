/*
 * Credits coins for time spent away and catches up energy on return. Offline hours are capped,
 * floored at zero and scaled before AddHarvestedCoins. The accumulation date is then moved to now,
 * so AccumulateHarvestedCoins does not count the same span again.
 */
using System;
using ColorGarden;
using Game.Scripts.Data;
using Game.Scripts.Model;

namespace Game.Scripts.Game
{
    public class OfflineGameWealthEconomyController
    {
        private readonly EconomyController _economyController;
        private readonly GameResourcesConfig _resourcesConfig;
        private readonly IGameModel _gameModel;

        public OfflineGameWealthEconomyController(EconomyController economyController, GameResourcesConfig resourcesConfig, IGameModel gameModel)
        {
            _economyController = economyController;
            _resourcesConfig = resourcesConfig;
            _gameModel = gameModel;
        }

        public void ApplyOfflineGains()
        {
            var coins = _gameModel.UserProgression.GameWealth.PaidCoins;
            var now = DateTime.Now;
            // Example: 30h away with a 12h cap and multiplier 0.5 adds 6 hours' worth of coins.
            var offlineHours = Math.Min((now - coins.LastAccumulationCoinsDate).TotalHours, _resourcesConfig.MaxOfflineHoursGainCap);
            _economyController.AddHarvestedCoins(Math.Max(0, offlineHours) * _resourcesConfig.OfflinePaidCoinsMultiplier);
            coins.LastAccumulationCoinsDate = now;
            _economyController.UpdateEnergy();
            PlayerProgression.SavePlayerProgress();
        }
    }
}
