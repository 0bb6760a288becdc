/*
 * Opens a popup whose submit overwrites tuning values in a shared GameResourcesConfig with the
 * values entered in the popup. The values cover energy, harvesting and starting coins. The config
 * arrives through SetArg, which has to run before a submit can succeed. Start and stop show or
 * hide the popup and stop the "Popup" sounds before playing the open or close sound. Submit copies
 * the values and completes with true; close completes with false and leaves the config unchanged.
 */
using Infra.AudioManager;
using ColorGarden.Lobby.Views.Popups;
using Game.Scripts.Data;
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.Lobby.Controllers
{
    public class CheatPopupController : ControllerWithResultBase<Results.PopupControllerResult>
    {
        private readonly ICheatPopup _cheatPopup;
        private readonly IAudioManager _audioManager;

        /// <summary>
        /// Not readonly because SetArg sets it after construction; it stays null until then, so a
        /// submit before SetArg throws NullReferenceException.
        /// </summary>
        private GameResourcesConfig _gameResourcesConfig;

        public CheatPopupController(
            ICheatPopup cheatPopup,
            ControllerFactory controllerFactory,
            IAudioManager audioManager
        )
            : base(controllerFactory)
        {
            _cheatPopup = cheatPopup;
            _audioManager = audioManager;
        }

        protected override void SetArg(object arg)
        {
            // Direct cast: any argument other than a GameResourcesConfig throws
            // InvalidCastException, and null leaves the field null.
            _gameResourcesConfig = (GameResourcesConfig) arg;
        }

        #region Methods

        protected override void OnStart()
        {
            _cheatPopup.SetActive(true);
            
            // Clearing the "Popup" sounds first keeps the open sound from overlapping an earlier
            // popup sound.
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupOpen", "Popup");
        }

        protected override void OnStop()
        {
            _cheatPopup.SetActive(false);
            
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupClose", "Popup");
        }

        #region Subscriptions

        protected override void AddEventHandlers()
        {
            _cheatPopup.Submitted += CheatPopupOnSubmitButtonClicked;
            _cheatPopup.Closed += CheatPopupOnCloseButtonClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _cheatPopup.Submitted -= CheatPopupOnSubmitButtonClicked;
            _cheatPopup.Closed -= CheatPopupOnCloseButtonClicked;
        }

        #endregion

        #endregion

        #region Private methods

        private void CheatPopupOnSubmitButtonClicked()
        {
            // The config object is changed in place, so every holder of the same instance sees the
            // new values at once.
            _gameResourcesConfig.EnergyTimerPeriod = _cheatPopup.EnergyRespawnTime;
            _gameResourcesConfig.EnergyRewardPerDuration = _cheatPopup.EnergyRewardCount;
            _gameResourcesConfig.MaxEnergyAmount = _cheatPopup.EnergyCap;

            _gameResourcesConfig.HarvestingCoinsPeriod = _cheatPopup.HarvestingRewardPeriod;
            _gameResourcesConfig.HarvestingCoinsUpdateUIPeriod = _cheatPopup.HarvestingUpdateUI;
            _gameResourcesConfig.OfflinePaidCoinsMultiplier = _cheatPopup.HarvestingOfflineRate;
            
            _gameResourcesConfig.StartCoinsForNewUsers = _cheatPopup.StartNewUserCoins;
            _gameResourcesConfig.StartCoinsPerPeriod = _cheatPopup.InitHarvestingPerMin;
            
            // true marks the result as submitted, as opposed to the false that close sends.
            Complete(new Results.PopupControllerResult(this, true));
        }

        private void CheatPopupOnCloseButtonClicked()
        {
            Complete(new Results.PopupControllerResult(this, false));
        }
        
        #endregion
    }
}
