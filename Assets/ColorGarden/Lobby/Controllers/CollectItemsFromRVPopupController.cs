/*
 * Base for rewarded-video collect popups. A subclass's SetArg fills _amountTextArg, start shows
 * that text, and stop resets the amount to "0" and hides the popup. Submit and close both complete
 * with the popup's Point, marked true or false.
 */
using ColorGarden.Lobby.Views.Popups;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class CollectItemsFromRVPopupController :
        PopupController<ICollectItemsFromRVPopup, Results.RVPopupControllerResult>
    {
        /// <summary>
        /// Filled by the subclass's SetArg; if SetArg never runs, OnStart assigns null to Amount.
        /// </summary>
        protected string _amountTextArg;


        public CollectItemsFromRVPopupController(
            ICollectItemsFromRVPopup popup,
            ControllerFactory controllerFactory) : base(popup, controllerFactory)
        {
        }

        protected override void OnStart()
        {
            _popup.Amount = _amountTextArg;

            _popup.SetActive(true);
        }

        protected override void OnStop()
        {
            _popup.Amount = "0";

            _popup.SetActive(false);
        }

        protected override void AddEventHandlers()
        {
            _popup.Submitted += PopupOnSubmitButtonClicked;
            _popup.Closed += PopupOnCloseButtonClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _popup.Submitted -= PopupOnSubmitButtonClicked;
            _popup.Closed -= PopupOnCloseButtonClicked;
        }

        #region Event handlers

        private void PopupOnSubmitButtonClicked()
        {
            // The popup's Point goes into the result together with the submitted flag.
            Complete(new Results.RVPopupControllerResult(_popup.Point, this, true));
        }

        private void PopupOnCloseButtonClicked()
        {
            Complete(new Results.RVPopupControllerResult(_popup.Point, this, false));
        }

        #endregion
    }
}
