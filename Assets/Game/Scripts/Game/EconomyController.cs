/*
 * Runs the coin-harvest and energy-refill economy on the player's saved progress. Coins accrue per
 * hour into a capped harvested pool, which is moved into the spendable amount on collect. Energy
 * refills in steps on a timer whose due date is kept in progress, with DateTime.MinValue meaning
 * no timer is running. A VIP subscription scales the energy cap, the refill step and the coin
 * rate.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using ColorGarden;
using Game.Scripts.Data;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;

namespace Game.Scripts.Game
{
    public class EconomyController
    {
        private const string FullEnergyText = "Full";

        private readonly GameResourcesConfig _resourcesConfig;
        private readonly VipSubscriptionConfig _vipConfig;
        private readonly IGameModel _gameModel;

        public EconomyController(GameResourcesConfig resourcesConfig, VipSubscriptionConfig vipConfig, IGameModel gameModel)
        {
            _resourcesConfig = resourcesConfig;
            _vipConfig = vipConfig;
            _gameModel = gameModel;
        }

        private PlayerProgressData Progress => _gameModel.UserProgression;
        private BlockEnergy Energy => Progress.GameWealth.BlockEnergy;
        private PaidCoins Coins => Progress.GameWealth.PaidCoins;
        private int VipMultiplier => Progress.IsSubscribed ? _vipConfig.VipEnergyPerDurationMultiplier : 1;
        public int MaxEnergy => _resourcesConfig.MaxEnergyAmount * VipMultiplier;
        /// <summary>
        /// Cap on the harvested pool: one hourly rate times HarvestingCoinsPeriod.
        /// </summary>
        private double MaxHarvestedCoins => CalculateRewardCoinsPerPeriod() * _resourcesConfig.HarvestingCoinsPeriod;

        public double CalculateRewardCoinsPerPeriod()
        {
            var perHour = _resourcesConfig.StartCoinsPerPeriod + Progress.HarvestingCoinsBonus;
            // Example: base 10 plus bonus 5 gives 15, and a VIP with a 1.2 boost gets 18.
            return Progress.IsSubscribed ? perHour * _vipConfig.BoostCoinsPerMinMultiplier : perHour;
        }

        public double GetHarvestedCoinsAmountPerPeriod(bool withAd)
        {
            return withAd ? Coins.HarvestedAmount * _resourcesConfig.CollectCoinsRVMultiplier : Coins.HarvestedAmount;
        }

        public void CollectHarvestedCoins(bool withAd)
        {
            // Accrue elapsed time first so that collecting pays out coins earned up to now.
            AccumulateHarvestedCoins();
            if (Progress.HarvestingRVDay != DateTime.Today)
            {
                Progress.HarvestingRVDay = DateTime.Today;
                Progress.HarvestingRVCounter = 0;
            }

            // The ad multiplier applies only while today's ad count is under the daily limit;
            // otherwise the plain pool is paid.
            var applyAd = withAd && Progress.HarvestingRVCounter < _resourcesConfig.HarvestingCoinsRVLimitPerDay;
            if (applyAd)
            {
                Progress.HarvestingRVCounter++;
            }

            Coins.Amount += GetHarvestedCoinsAmountPerPeriod(applyAd);
            Coins.HarvestedAmount = 0;
            PlayerProgression.SavePlayerProgress();
            TopPanelView.instance.UpdateCoinsAmountView(Coins.Amount);
        }

        public void AccumulateHarvestedCoins()
        {
            var now = DateTime.Now;
            // A never-set date gives a huge hour count, but AddHarvestedCoins caps the pool at
            // MaxHarvestedCoins.
            AddHarvestedCoins((now - Coins.LastAccumulationCoinsDate).TotalHours);
            Coins.LastAccumulationCoinsDate = now;
        }

        public void AddHarvestedCoins(double hours)
        {
            Coins.HarvestedAmount = Math.Min(MaxHarvestedCoins, Coins.HarvestedAmount + CalculateRewardCoinsPerPeriod() * hours);
        }

        public void SetEnergyUpdateDate(DateTime next)
        {
            Energy.UpdateDate = next;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateEnergy()
        {
            if (Energy.Amount >= MaxEnergy)
            {
                if (Energy.UpdateDate != DateTime.MinValue)
                {
                    SetEnergyUpdateDate(DateTime.MinValue);
                }

                return;
            }

            // Not full and no timer running: start one period from now and refill nothing this
            // call.
            if (Energy.UpdateDate == DateTime.MinValue)
            {
                SetEnergyUpdateDate(DateTime.Now.AddHours(_resourcesConfig.EnergyTimerPeriod));
                return;
            }

            var refilled = false;
            // Catches up on every period that has passed; each due date advances from the previous
            // one, not from now. Example: max 5, step 1, period 1h, amount 2 and due 2.5h ago
            // gives 3, 4, then 5, and the timer is cleared.
            while (Energy.Amount < MaxEnergy && DateTime.Now >= Energy.UpdateDate)
            {
                Energy.Amount = Math.Min(MaxEnergy, Energy.Amount + _resourcesConfig.EnergyRewardPerDuration * VipMultiplier);
                Energy.UpdateDate = Energy.Amount >= MaxEnergy
                    ? DateTime.MinValue
                    : Energy.UpdateDate.AddHours(_resourcesConfig.EnergyTimerPeriod);
                refilled = true;
            }

            if (refilled)
            {
                PlayerProgression.SavePlayerProgress();
            }
        }

        public string GetEnergyTimerText()
        {
            return Energy.Amount >= MaxEnergy
                ? FullEnergyText
                : TimeSpanUtil.GetFormattedTime(Energy.UpdateDate - DateTime.Now);
        }
    }
}
