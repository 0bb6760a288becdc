using System;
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

        private PlayerProgressData Progress => _gameModel.UserProgression;

        public int StarsCollected => Progress.StarsCollected;

        private void Start()
        {
            _offlineEconomyController.ApplyOfflineGains();
        }

        private void Update()
        {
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
            energy.Amount = amount;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateBlockEnergyTimer(DateTime date)
        {
            _economyController.SetEnergyUpdateDate(date);
        }

        public int GetCoinsRVCounter(string mapId)
        {
            return GetAvailableRV(mapId).CoinsRVCounter;
        }

        public void UpdateCoinsRVCounter(int value, string mapId)
        {
            GetRV(mapId).CoinsRVCounter = value;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateNextCoinsRVDate(DateTime date, string mapId)
        {
            GetRV(mapId).NextCoinsRVDate = date;
            PlayerProgression.SavePlayerProgress();
        }

        public DateTime GetNextRVCoinsDate(string mapId)
        {
            return GetAvailableRV(mapId).NextCoinsRVDate;
        }

        public bool IsCoinsRVAvailable(string mapId)
        {
            return GetAvailableRV(mapId).NextCoinsRVDate == DateTime.MinValue;
        }

        public int GetEnergyRVCounter(string mapId)
        {
            return GetAvailableRV(mapId).EnergyRVCounter;
        }

        public void UpdateEnergyRVCounter(int value, string mapId)
        {
            GetRV(mapId).EnergyRVCounter = value;
            PlayerProgression.SavePlayerProgress();
        }

        public void UpdateNextEnergyRVDate(DateTime date, string mapId)
        {
            GetRV(mapId).NextEnergyRVDate = date;
            PlayerProgression.SavePlayerProgress();
        }

        public DateTime GetNextRVEnergyDate(string mapId)
        {
            return GetAvailableRV(mapId).NextEnergyRVDate;
        }

        public bool IsEnergyRVAvailable(string mapId)
        {
            return GetAvailableRV(mapId).NextEnergyRVDate == DateTime.MinValue;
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
            state.CompletedHight = currentYHeight;
            _gameModel.SaveTile(state);
        }

        public void SetSubscription(bool isSubscribed)
        {
            Progress.IsSubscribed = isSubscribed;
            if (isSubscribed)
            {
                GetBlockEnergy().Amount += _vipSubscriptionConfig.EnergyInstantly;
            }

            PlayerProgression.SavePlayerProgress();
            if (isSubscribed)
            {
                VipPurchaseCompleted?.Invoke();
            }
        }

        public void FlyStars(int count, Transform from)
        {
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

        private MapRVProgress GetRV(string mapId)
        {
            if (!Progress.MapsRV.TryGetValue(mapId, out var rv))
            {
                rv = new MapRVProgress();
                Progress.MapsRV[mapId] = rv;
            }

            return rv;
        }

        private MapRVProgress GetAvailableRV(string mapId)
        {
            var rv = GetRV(mapId);
            var now = DateTime.Now;
            if (rv.NextCoinsRVDate != DateTime.MinValue && now >= rv.NextCoinsRVDate)
            {
                rv.CoinsRVCounter = 0;
                rv.NextCoinsRVDate = DateTime.MinValue;
            }

            if (rv.NextEnergyRVDate != DateTime.MinValue && now >= rv.NextEnergyRVDate)
            {
                rv.EnergyRVCounter = 0;
                rv.NextEnergyRVDate = DateTime.MinValue;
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
