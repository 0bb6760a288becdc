/*
 * Runs the out-of-coins popup. Submit and close complete it with true or false, while the ad
 * button starts a longer chain: a rewarded video through a child AdRewardShowController, then a
 * collect popup, then the coin grant, the daily-view count and a flight of coin particles to the
 * top panel's coin counter. OnStart reads the reward size and the daily limit from the last
 * unlocked map's coins RV settings into the shared CoinsVideoReward, and the ad path reads them
 * later. While particles fly, the displayed coin count climbs one step per arrival, and the real
 * total is written once all have landed. The ad path always ends with a false result.
 */
using System;
using System.Threading.Tasks;
using Assets.Scripts;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views.Popups;
using ColorGarden.VideoReward;
using Game.Scripts.Data;
using Game.Scripts.Game.Popups;
using Game.Scripts.Game.RVSystem;
using Game.Scripts.UI.GameTopPanel;
using Infra.AtoB;
using Infra.AudioManager;
using Infra.Controllers.Core;
using Lobby.Controllers;

namespace ColorGarden.Lobby.Controllers
{
    public class OutOfCoinsPopupController : ControllerWithResultBase<PopupControllerResult>
    {
        private readonly IOutOfCoinsPopup _outOfCoinsPopup;
        private readonly IPopupManager _popupManager;
        private readonly ITopPanelView _topPanelView;
        private readonly GameResourcesConfig _resourcesConfig;
        private readonly AtoBConfiguration _atoBConfiguration;
        private readonly IGameManager _gameManager;
        private readonly IAudioManager _audioManager;
        private CoinsVideoReward _coinsVideoReward;
        /// <summary>
        /// Created fresh for each granted ad reward and shared with the particle callbacks, which
        /// count arrivals on it.
        /// </summary>
        private PurchasedAnimationInfo _currentRewardInfo;

        /// <summary>
        /// Both properties read the global GameLogic singleton on every access, so they follow
        /// whichever map is the last unlocked one at the time of the call.
        /// </summary>
        private CoinsRVSystem CoinsRvSystem => GameLogic.instance.GameModel.LastUnlockedMapData.CoinsRvSystem;
        private string LastUnlockedMapID => GameLogic.instance.GameModel.LastUnlockedMapDescription.id;

        public OutOfCoinsPopupController(
            IOutOfCoinsPopup outOfCoinsPopup,
            IPopupManager popupManager,
            ITopPanelView topPanelView,
            GameResourcesConfig resourcesConfig,
            AtoBConfiguration atoBConfiguration,
            CoinsVideoReward coinsVideoReward,
            ControllerFactory controllerFactory,
            IGameManager gameManager,
            IAudioManager audioManager) : base(controllerFactory)
        {
            _outOfCoinsPopup = outOfCoinsPopup;
            _popupManager = popupManager;
            _topPanelView = topPanelView;
            _resourcesConfig = resourcesConfig;
            _atoBConfiguration = atoBConfiguration;
            _coinsVideoReward = coinsVideoReward;
            _audioManager = audioManager;
            _gameManager = gameManager;
        }

        protected override void AddEventHandlers()
        {
            _outOfCoinsPopup.Submitted += OutOfCoinsOnSubmitButtonClicked;
            _outOfCoinsPopup.Closed += OutOfCoinsOnCloseButtonClicked;
            _outOfCoinsPopup.AdRewardSubmitted += OutOfCoinsPopupOnAdRewardSubmitted;
        }

        protected override void RemoveEventHandlers()
        {
            _outOfCoinsPopup.Submitted -= OutOfCoinsOnSubmitButtonClicked;
            _outOfCoinsPopup.Closed -= OutOfCoinsOnCloseButtonClicked;
            _outOfCoinsPopup.AdRewardSubmitted -= OutOfCoinsPopupOnAdRewardSubmitted;
        }

        protected override void OnStart()
        {
            // These values must be set here, before any ad handler runs, because the ad path
            // grants RewardValue and checks its limit against PlayCountPerDate.
            _coinsVideoReward.RewardValue = CoinsRvSystem.CoinsRVAmount;
            _coinsVideoReward.PlayCountPerDate = CoinsRvSystem.CoinsRVLimitPerDay;
            ShowFadeAndPopup(true);
            // Stopping the "Popup" group first keeps the open sound from overlapping a sound
            // another popup is still playing.
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupOpen", "Popup", PlayType.GenericSound, false);
        }

        protected override void OnStop()
        {
            ShowFadeAndPopup(false);
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupClose", "Popup", PlayType.GenericSound, false);
        }

        private void ShowFadeAndPopup(bool isShown)
        {
            _outOfCoinsPopup.SetActive(isShown);
            _popupManager.SetFadeActive(isShown);
        }

        private void OutOfCoinsOnSubmitButtonClicked()
        {
            Complete(new PopupControllerResult(this, true));
        }

        private void OutOfCoinsOnCloseButtonClicked()
        {
            Complete(new PopupControllerResult(this, false));
        }

        /// <summary>
        /// Returns to the popup event at the first await, and the rest runs as each child
        /// controller finishes.
        /// </summary>
        private async void OutOfCoinsPopupOnAdRewardSubmitted()
        {
            // The amount shown by the ad controller comes from Result.CoinsRewardValue, while the
            // amount actually granted below is RewardValue.
            var result = await this.CreateAndAddController<AdRewardShowController, bool>(new AdRewardShowArgs()
            {
                RewardType = AdRewardType.Coins,
                RewardValue = (long)_coinsVideoReward.Result.CoinsRewardValue,
                VideoReward = _coinsVideoReward
            });

            // A grant needs both a completed controller and a true result; otherwise the method
            // skips straight to completing with false.
            if (result.IsCompleted && result.Result)
            {
                // Only the popup is hidden, so the fade stays up behind the collect popup and is
                // removed only after that popup is submitted.
                _outOfCoinsPopup.SetActive(false);

                var controllerResult = await this.CreateAndAddController<CollectCoinsFromRVPopupController, RVPopupControllerResult>(_coinsVideoReward.RewardValue);
                if (controllerResult.IsCompleted && controllerResult.Result.Submitted)
                {
                    _popupManager.SetFadeActive(false);
                    
                    // ParticlesCount sets both how many coins fly and the step size of the counter
                    // animation in OnOnePeaceOfRewardReachTarget.
                    _currentRewardInfo = new PurchasedAnimationInfo
                    {
                        CurrentPurchaseType = RewardType.Coins,
                        RewardAmount = (long)_coinsVideoReward.RewardValue,
                        ParticlesCount = 7
                    };
                    // Coins are granted and the daily count is raised before the flight starts, so
                    // GetPaidCoins already includes the reward when the particle callbacks compute
                    // what to display.
                    AddReward(_coinsVideoReward.RewardValue);
                    HandleRewardVideoLimits(_coinsVideoReward.PlayCountPerDate);
                    await SendCoinsToFlyAsync(controllerResult.Result.Point, _topPanelView.CoinsBesierPoint);
                }
            }

            // Reached on every path, including a failed ad or a dismissed collect popup, and
            // always reports false.
            Complete(new PopupControllerResult(this, false));
        }

        private async Task SendCoinsToFlyAsync(BesierPointInput from, BesierPointInput to)
        {
            // The segment is built from the two screen points and the main camera, and both
            // callbacks act on _currentRewardInfo.
            var atoBData = new AtoBDataExtended()
            {
                segment = AtoBUtiles.CalculateSegment(from, to, UnityEngine.Camera.main,5),
                count = _currentRewardInfo.ParticlesCount,
                movingObject = _atoBConfiguration.Prefabs.CoinMovingObject,
                motionData = _atoBConfiguration.MotionPreset.Data,
                onCompleteItem = OnOnePeaceOfRewardReachTarget,
                onCompleteAllItems = OnAtoBCompleted ,
            };
            await this.CreateAndAddController<AtoBController, ControllerResultBase>(atoBData);
        }
        
        private void HandleRewardVideoLimits(int playCountPerDate)
        {
            // Keyed by the last unlocked map id. With a limit of 3, a counter of 1 becomes 2 and
            // the method returns, while a counter of 2 becomes 3 and the next allowed time is set.
            var currentValue = GameManager.instance.GetCoinsRVCounter(LastUnlockedMapID);
            currentValue++;
            GameManager.instance.UpdateCoinsRVCounter(currentValue, LastUnlockedMapID);

            if (currentValue < playCountPerDate)
                return;

            // Uses local time plus the configured number of hours.
            GameManager.instance.UpdateNextCoinsRVDate(DateTime.Now.AddHours(_resourcesConfig.RVRespawnTimeHours), LastUnlockedMapID);
        }

        private void OnAtoBCompleted()
        {
            // Writes the true paid-coin total once all particles have landed, replacing the
            // interim values shown during the flight.
            _topPanelView.UpdateCoinsAmount(_gameManager.GetPaidCoins().Amount);
        }

        private void OnOnePeaceOfRewardReachTarget()
        {
            // With a reward of 60, 7 particles and a total of 1060 after the grant, arrivals one
            // to six display 1010, 1012, 1015, 1020, 1030 and 1060. The seventh arrival returns
            // early, which also keeps the divisor from reaching zero.
            _currentRewardInfo.ReachedRewardsCount++;
            if (_currentRewardInfo.ReachedRewardsCount >= _currentRewardInfo.ParticlesCount)
                return;
            _topPanelView.UpdateCoinsAmountView(_gameManager.GetPaidCoins().Amount - _currentRewardInfo.RewardAmount + _currentRewardInfo.RewardAmount / (_currentRewardInfo.ParticlesCount - _currentRewardInfo.ReachedRewardsCount));
        }
        
        private void AddReward(float coinsReward)
        {
            // Takes the amount as a float and passes it to the game manager's coin reward.
            GameManager.instance.RewardCoinsAmount(coinsReward);
        }
    }
}
