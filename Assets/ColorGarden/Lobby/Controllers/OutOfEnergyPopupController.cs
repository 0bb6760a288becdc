/*
 * Runs the out-of-energy popup. Submit and close complete it with true or false, while the ad
 * button plays a rewarded video, shows a collect popup and, once that popup is submitted, adds the
 * reward to free block energy and flies a single pack to the top panel's block box. Unlike the
 * coin popup, the reward size and daily limit come from GameResourcesConfig rather than from the
 * map. The energy is stored before the flight, but the top panel and the daily counter are updated
 * only after it finishes. The ad path always completes with false.
 */
using System;
using System.Threading.Tasks;
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views.Popups;
using ColorGarden.VideoReward;
using Game.Scripts.Data;
using Game.Scripts.Game.Popups;
using Game.Scripts.UI.GameTopPanel;
using Infra.AtoB;
using Infra.AudioManager;
using Infra.Controllers.Core;
using Lobby.Controllers;

namespace ColorGarden.Lobby.Controllers
{
    public class OutOfEnergyPopupController : ControllerWithResultBase<PopupControllerResult>
    {
        private readonly IOutOfEnergyPopup _outOfEnergyPopup;
        private readonly IPopupManager _popupManager;
        private readonly ITopPanelView _topPanelView;
        private readonly GameResourcesConfig _resourcesConfig;
        private readonly AtoBConfiguration _atoBConfiguration;
        private readonly EnergyVideoReward _energyVideoReward;
        private readonly IAudioManager _audioManager;

        private string LastUnlockedMapID => GameLogic.instance.GameModel.LastUnlockedMapDescription.id;

        public OutOfEnergyPopupController(
            IOutOfEnergyPopup outOfEnergyPopup,
            IPopupManager popupManager,
            ITopPanelView topPanelView,
            GameResourcesConfig resourcesConfig,
            AtoBConfiguration atoBConfiguration,
            EnergyVideoReward energyVideoReward,
            ControllerFactory controllerFactory,
            IAudioManager audioManager) : base(controllerFactory)
        {
            _outOfEnergyPopup = outOfEnergyPopup;
            _popupManager = popupManager;
            _topPanelView = topPanelView;
            _resourcesConfig = resourcesConfig;
            _atoBConfiguration = atoBConfiguration;
            _energyVideoReward = energyVideoReward;
            _audioManager = audioManager;
        }

        protected override void OnStart()
        {
            // Set before any ad handler runs, because the ad path grants RewardValue and compares
            // the daily counter with PlayCountPerDate.
            _energyVideoReward.RewardValue = _resourcesConfig.AddEnergyPerRV;
            _energyVideoReward.PlayCountPerDate = _resourcesConfig.EnergyRVLimitPerDay;
            ShowFadeAndPopup(true);
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupOpen", "Popup", PlayType.GenericSound, false);
        }

        protected override void OnStop()
        {
            ShowFadeAndPopup(false);
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupClose", "Popup", PlayType.GenericSound, false);
        }

        protected override void AddEventHandlers() 
        {
            _outOfEnergyPopup.Submitted += OutOfEnergyOnSubmitButtonClicked;
            _outOfEnergyPopup.Closed += OutOfEnergyOnCloseButtonClicked;
            _outOfEnergyPopup.AdRewardSubmitted += OutOfEnergyPopupOnAdRewardSubmitted;
        }
        
        protected override void RemoveEventHandlers()
        {
            _outOfEnergyPopup.Submitted -= OutOfEnergyOnSubmitButtonClicked;
            _outOfEnergyPopup.Closed -= OutOfEnergyOnCloseButtonClicked;
            _outOfEnergyPopup.AdRewardSubmitted -= OutOfEnergyPopupOnAdRewardSubmitted;
        }

        private void ShowFadeAndPopup(bool isShown)
        {
            _outOfEnergyPopup.SetActive(isShown);
            _popupManager.SetFadeActive(isShown);
        }

        private async void OutOfEnergyPopupOnAdRewardSubmitted()
        {
            // The amount shown by the ad controller comes from Result.EnergyRewardValue, while the
            // amount granted below is RewardValue.
            var result = await this.CreateAndAddController<AdRewardShowController, bool>(new AdRewardShowArgs()
            {
                RewardType = AdRewardType.Energy,
                RewardValue = (long)_energyVideoReward.Result.EnergyRewardValue,
                VideoReward = _energyVideoReward
            });

            if (result.IsCompleted && result.Result)
            {
                // The value is cast to int, which drops any fractional part, and this same value
                // is shown in the collect popup and added to energy.
                var rewardValue = (int)_energyVideoReward.RewardValue;
                // Only the popup is hidden, so the fade stays up behind the collect popup.
                _outOfEnergyPopup.SetActive(false);

                var controllerResult = await this.CreateAndAddController<CollectEnergyFromRVPopupController, RVPopupControllerResult>(rewardValue);
                if (controllerResult.IsCompleted && controllerResult.Result.Submitted)
                {
                    _popupManager.SetFadeActive(false);
                    // The new amount is the current amount plus the reward, tagged as free energy
                    // with the source "RV_Completed". For example, 3 plus 2 gives 5.
                    GameManager.instance.UpdateBlockEnergyAmount(GameManager.instance.GetBlockEnergy().Amount + rewardValue, BlockEnergyType.Free, "RV_Completed", false);
                    // Awaited, so the top panel shows the new energy and the daily view is counted
                    // only after the pack has landed.
                    await SendPacksToFlyAsync(controllerResult.Result.Point, _topPanelView.BlockBoxBesierPoint);
                    AddReward();
                    HandleRewardVideoLimits(_energyVideoReward.PlayCountPerDate);
                }
            }

            // Reached on every path, whether or not the ad and the collect popup succeed.
            Complete(new PopupControllerResult(this, false));
        }

        private async Task SendPacksToFlyAsync(BesierPointInput from, BesierPointInput to)
        {
            // Flies exactly one pack and has no per-item callbacks, because AddReward updates the
            // view after the await.
            var atoBData = new AtoBDataExtended()
            {
                segment = AtoBUtiles.CalculateSegment(from, to, UnityEngine.Camera.main, 5),
                count = 1,
                movingObject = _atoBConfiguration.Prefabs.PackMovingObject,
                motionData = _atoBConfiguration.MotionPreset.Data,
            };
            await this.CreateAndAddController<AtoBController, ControllerResultBase>(atoBData);
        }

        private void AddReward()
        {
            // Reads the stored amount, which already includes the reward added before the flight.
            _topPanelView.UpdateEnergyAmountView(GameManager.instance.GetBlockEnergy().Amount);
        }
        
        private void HandleRewardVideoLimits(int playCountPerDate)
        {
            // With a limit of 2, a counter of 0 becomes 1 and the method returns, while a counter
            // of 1 becomes 2 and the next allowed time is set from local time plus the configured
            // hours.
            var currentValue = GameManager.instance.GetEnergyRVCounter(LastUnlockedMapID);
            currentValue++;
            GameManager.instance.UpdateEnergyRVCounter(currentValue, LastUnlockedMapID);
        
            if (currentValue < playCountPerDate)
                return;
        
            GameManager.instance.UpdateNextEnergyRVDate(DateTime.Now.AddHours(_resourcesConfig.RVRespawnTimeHours), LastUnlockedMapID);
        }

        private void OutOfEnergyOnSubmitButtonClicked()
        {
            Complete(new PopupControllerResult(this, true));
        }

        private void OutOfEnergyOnCloseButtonClicked()
        {
            Complete(new PopupControllerResult(this, false));
        }
    }
}
