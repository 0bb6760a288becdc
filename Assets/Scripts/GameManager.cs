/*
 * Wrapper around the player's saved progression that reads and writes coins, block energy, per-map
 * rewarded-video records, notification and rate-us flags, and subscription state, saving
 * progression after each of those writes. Update ticks the economy controller every frame and
 * pushes the energy amount and timer text to the injected block box view. The rewarded-video
 * methods share GetRV, which creates a map's record on first use and resets it once its next date
 * has passed. FlyStars turns a star count into single-star animation requests raised through
 * AnimateStars.
 */
using System;
using System.Collections.Generic;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Game;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using Infra.AtoB;
using UnityEngine;
using Zenject;

namespace Assets.Scripts
{
    public class GameManager : MonoSingleton<GameManager>, IGameManager
    {
        [Inject] private IGameModel _gameModel;
        [Inject] private EconomyController _economyController;
        [Inject] private OfflineGameWealthEconomyController _offlineEconomyController;
        [Inject] private VipSubscriptionConfig _vipSubscriptionConfig;
        [Inject] private AtoBConfiguration _atoBConfiguration;
        [Inject] private IBlockBoxView _blockBoxView;

        [SerializeField] private Transform _starsTarget;

        public event Action VipPurchaseCompleted;
        public event Action<AtoBDataBase> AnimateStars;

        /// <summary>
        /// Read through the model on every access, so a replaced progression object is picked up.
        /// </summary>
        private PlayerProgressData Progress => _gameModel.UserProgression;

        public int StarsCollected => Progress.StarsCollected;

        private void Start()
        {
            // Start runs once, before the first Update, so offline gains land before the per-frame
            // ticks.
            _offlineEconomyController.ApplyOfflineGains();
        }

        private void Update()
        {
            // Both ticks run before the view is fed, so the view shows the values after this
            // frame's update.
            _economyController.UpdateEnergy();
            _economyController.AccumulateHarvestedCoins();
            _blockBoxView.BlockEnergyAmount = GetBlockEnergy().Amount;
            _blockBoxView.TimeValue = _economyController.GetEnergyTimerText();
        }

        public BlockEnergy GetBlockEnergy()
        {
            return Progress.GameWealth.BlockEnergy;
        }

        public PaidCoins GetPaidCoins()
        {
            return Progress.GameWealth.PaidCoins;
        }

        public double GetPaidCoinsAmount()
        {
            return GetPaidCoins().Amount;
        }

        public void UpdateCoinsAmount(double newAmount)
        {
            // Overwrites the balance, whereas RewardCoinsAmount adds to it.
            GetPaidCoins().Amount = newAmount;
            PlayerProgression.SavePlayerProgress();
        }

        public void RewardCoinsAmount(float reward)
        {
            GetPaidCoins().Amount += reward;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateBlockEnergyAmount(int amount, BlockEnergyType type, string triggeredBy, bool spendEnergy)
        {
            var energy = GetBlockEnergy();
            Debug.Log($"Packs {energy.Amount} -> {amount} ({type}, {triggeredBy}, spend: {spendEnergy})");
            // Sets the absolute amount, not a delta; the log line records the old and new values.
            energy.Amount = amount;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateBlockEnergyTimer(DateTime date)
        {
            _economyController.SetEnergyUpdateDate(date);
        }

        public int GetCoinsRVCounter(string mapId)
        {
            return GetRV(Progress.CoinsRV, mapId).Counter;
        }

        public void UpdateCoinsRVCounter(int value, string mapId)
        {
            GetRV(Progress.CoinsRV, mapId).Counter = value;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateNextCoinsRVDate(DateTime date, string mapId)
        {
            GetRV(Progress.CoinsRV, mapId).NextDate = date;
            PlayerProgression.SavePlayerProgress();
        }

        public DateTime GetNextRVCoinsDate(string mapId)
        {
            return GetRV(Progress.CoinsRV, mapId).NextDate;
        }

        public bool IsCoinsRVAvailable(string mapId)
        {
            // MinValue means no cooldown is pending; because GetRV resets a past date to MinValue,
            // availability returns once the date is reached.
            return GetNextRVCoinsDate(mapId) == DateTime.MinValue;
        }

        public int GetEnergyRVCounter(string mapId)
        {
            return GetRV(Progress.EnergyRV, mapId).Counter;
        }

        public void UpdateEnergyRVCounter(int value, string mapId)
        {
            GetRV(Progress.EnergyRV, mapId).Counter = value;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateNextEnergyRVDate(DateTime date, string mapId)
        {
            GetRV(Progress.EnergyRV, mapId).NextDate = date;
            PlayerProgression.SavePlayerProgress();
        }

        public DateTime GetNextRVEnergyDate(string mapId)
        {
            return GetRV(Progress.EnergyRV, mapId).NextDate;
        }

        public bool IsEnergyRVAvailable(string mapId)
        {
            // Same rule as IsCoinsRVAvailable, applied to the energy records.
            return GetNextRVEnergyDate(mapId) == DateTime.MinValue;
        }

        public bool GetIsNotifyMe()
        {
            return Progress.IsNotifyMe;
        }

        public void UpdateIsNotifyMe(bool isNotifyMe)
        {
            Progress.IsNotifyMe = isNotifyMe;
            PlayerProgression.SavePlayerProgress();
        }

        public bool NeedToShowRateUsPopup()
        {
            // True until SaveRateUsStatus records the popup as shown.
            return !Progress.IsRateUsShown;
        }

        public void SaveRateUsStatus()
        {
            Progress.IsRateUsShown = true;
            PlayerProgression.SavePlayerProgress();
        }

        public void SaveBlockState(TileState state, TileBlockView block, int currentYHeight)
        {
            state.AddColoredBlock(block.Coord);
            // The completed height is overwritten with the given layer, not kept as a maximum.
            state.CompletedHight = currentYHeight;
            _gameModel.SaveTile(state);
        }

        public void SetSubscription(bool isSubscribed)
        {
            Progress.IsSubscribed = isSubscribed;
            // The energy bonus is added before the save so it persists with the flag;
            // unsubscribing clears the flag and leaves energy unchanged.
            if (isSubscribed)
            {
                GetBlockEnergy().Amount += _vipSubscriptionConfig.EnergyInstantly;
            }

            PlayerProgression.SavePlayerProgress();
            // The completion event fires only after saving, and only when subscribing.
            if (isSubscribed)
            {
                VipPurchaseCompleted?.Invoke();
            }
        }

        public void FlyStars(int count, Transform from)
        {
            // One event per star, each with a count of 1, so a count of 5 gives five separate
            // flights to the stars target under its parent.
            for (int i = 0; i < count; i++)
            {
                AnimateStars?.Invoke(new AtoBDataBase
                {
                    count = 1,
                    movingObject = _atoBConfiguration.Prefabs.StarMovingObject,
                    motionData = _atoBConfiguration.MotionPreset.Data,
                    from = from,
                    to = _starsTarget,
                    parent = _starsTarget.parent
                });
            }
        }

        // The callers only count up and set the next date: the day's limit lapses here.
        private static MapRVProgress GetRV(Dictionary<string, MapRVProgress> progressByMap, string mapId)
        {
            // The first lookup for a map creates and stores an empty record.
            if (!progressByMap.TryGetValue(mapId, out var rv))
            {
                rv = new MapRVProgress();
                progressByMap[mapId] = rv;
            }

            // Compared with local DateTime.Now. Example: a NextDate of 10:00 read at 10:05 returns
            // Counter 0, and IsCoinsRVAvailable then becomes true.
            if (rv.NextDate != DateTime.MinValue && DateTime.Now >= rv.NextDate)
            {
                rv.Counter = 0;
                rv.NextDate = DateTime.MinValue;
            }

            return rv;
        }

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
        }
    }
}
