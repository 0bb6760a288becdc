/*
 * Shows the harvested-coins popup over a background fade, fills in the amount from
 * EconomyController, and handles three outcomes. A plain collect and an ad collect both complete
 * the controller and then call CollectHarvestedCoins, passing false or true. Closing completes the
 * controller without collecting. The popup sounds follow the same stop-then-play order on the
 * "Popup" group as the other popups.
 */
using Infra.AudioManager;
using ColorGarden.Lobby.Event;
using ColorGarden.Lobby.Views.Popups;
using Game.Scripts.Game.Popups;
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class CollectHarvestingPopupController : ControllerWithResultBase
    {
        private readonly ICollectHarvestingPopup _collectPopup;
        private readonly ITopPanelView _topPanelView;
        private readonly IPopupManager _popupManager;
        private readonly IAudioManager _audioManager;

        private readonly Game.Scripts.Game.EconomyController _economyController;

        public CollectHarvestingPopupController(
            ITopPanelView topPanelView,
            ICollectHarvestingPopup collectPopup,
            IPopupManager popupManager,
            Game.Scripts.Game.EconomyController economyController,
            ControllerFactory controllerFactory,
            IAudioManager audioManager)
            : base(controllerFactory)
        {
            _topPanelView = topPanelView;
            _collectPopup = collectPopup;
            _popupManager = popupManager;
            _audioManager = audioManager;
            _economyController = economyController;
        }

        #region Methods

        protected override void OnStart()
        {
            ShowFadeAndPopup(true);

            // The displayed amount uses the flag false, the same flag the plain collect path
            // passes to CollectHarvestedCoins.
            _collectPopup.InitHarvestingAmount(_economyController.GetHarvestedCoinsAmountPerPeriod(false));
            
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupOpen", "Popup");
        }

        protected override void OnStop()
        {
            ShowFadeAndPopup(false);
            
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound("PopupClose", "Popup");
        }

        protected override void AddEventHandlers()
        {
            _collectPopup.Submitted += CollectHarvestingPopupOnCollected;
            _collectPopup.OnSubmittedWithAd += CollectHarvestingWithAdPopupOnCollected;
            _collectPopup.Closed += CollectHarvestingPopupOnClosed;
        }

        protected override void RemoveEventHandlers()
        {
            _collectPopup.Submitted -= CollectHarvestingPopupOnCollected;
            _collectPopup.OnSubmittedWithAd -= CollectHarvestingWithAdPopupOnCollected;
            _collectPopup.Closed -= CollectHarvestingPopupOnClosed;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Popup and fade always change together, so this controller never leaves the fade on
        /// without its popup.
        /// </summary>
        private void ShowFadeAndPopup(bool isShown)
        {
            _collectPopup.SetActive(isShown);
            _popupManager.SetFadeActive(isShown);
        }

        #endregion

        #region Event handlers

        private void CollectHarvestingPopupOnCollected()
        {
            // Complete runs before the coins are collected, so anything Complete triggers happens
            // before the coins are added.
            Complete(new ControllerResultBase(this));
            _economyController.CollectHarvestedCoins(false);
        }

        private void CollectHarvestingWithAdPopupOnCollected()
        {
            Complete(new ControllerResultBase(this));
            // Same order as the plain collect, with true passed for the ad-based collect.
            _economyController.CollectHarvestedCoins(true);
        }


        private void CollectHarvestingPopupOnClosed()
        {
            // Closing ends the controller without calling CollectHarvestedCoins, so the harvested
            // coins stay uncollected.
            Complete(new ControllerResultBase(this));
        }

        #endregion
    }
}
