/*
 * Controls the VIP member popup. Starting shows the popup with the popup manager's fade and
 * stopping hides both. The popup's submit and close events complete the controller with Submitted
 * true or false.
 */
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views.Popups;
using Game.Scripts.Game.Popups;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class VipMemberPopupController : PopupController<IVipMemberPopup, PopupControllerResult>
    {
        private readonly IPopupManager _popupManager;

        /// <summary>
        /// The popup goes to the PopupController base, which exposes it as _popup.
        /// </summary>
        public VipMemberPopupController(IVipMemberPopup popup, IPopupManager popupManager, ControllerFactory controllerFactory) : base(popup, controllerFactory)
        {
            _popupManager = popupManager;
        }

        protected override void AddEventHandlers()
        {
            // Both handlers complete the controller, and the result tells the caller which button
            // was used.
            _popup.Submitted += VipMemberOnSubmitButtonClicked;
            _popup.Closed += VipMemberOnCloseButtonClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _popup.Submitted -= VipMemberOnSubmitButtonClicked;
            _popup.Closed -= VipMemberOnCloseButtonClicked;
        }

        protected override void OnStart()
        {
            ShowFadeAndPopup(true);
        }

        protected override void OnStop()
        {
            ShowFadeAndPopup(false);
        }

        /// <summary>
        /// Popup and fade always change together.
        /// </summary>
        private void ShowFadeAndPopup(bool isShown)
        {
            _popup.SetActive(isShown);
            _popupManager.SetFadeActive(isShown);
        }

        private void VipMemberOnCloseButtonClicked()
        {
            Complete(new PopupControllerResult(this, false));
        }

        private void VipMemberOnSubmitButtonClicked()
        {
            Complete(new PopupControllerResult(this, true));
        }
    }
}
