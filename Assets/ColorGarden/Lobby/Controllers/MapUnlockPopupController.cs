/*
 * Shows a map-unlock confirmation popup labelled with the world name passed as the start argument,
 * together with the popup manager's fade overlay. Submitting completes the controller with true
 * and closing completes it with false. OnStart and OnStop both go through one helper, so the popup
 * and the fade are always switched on and off as a pair.
 */
using Assets.Scripts;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views.Popups;
using Game.Scripts.Game.Popups;
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;
using Infra.Observers;

namespace ColorGarden.Lobby.Controllers
{
    public class MapUnlockPopupController : ControllerWithResultBase<PopupControllerResult>
    {
        private readonly IMapUnlockPopup _mapUnlockPopup;
        private readonly IPopupManager _popupManager;
        private readonly IGameLogicView _gameLogicView;
        private readonly ITopPanelView _topPanelView;
        private string _worldName;

        public MapUnlockPopupController(
            IMapUnlockPopup mapUnlockPopup,
            IPopupManager popupManager,
            IGameLogicView gameLogicView,
            ITopPanelView topPanelView,
            ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _mapUnlockPopup = mapUnlockPopup;
            _popupManager = popupManager;
            _gameLogicView = gameLogicView;
            _topPanelView = topPanelView;
        }

        protected override void SetArg(object arg)
        {
            // A null argument leaves the label null, while a non-string argument makes this cast
            // throw InvalidCastException.
            _worldName = (string)arg;
        }
        protected override void OnStart()
        {    
            // The label is set before the popup becomes active so it never shows an empty or
            // previous name.
            _mapUnlockPopup.WorldNameLabel = _worldName;
            ShowFadeAndPopup(true);
        }

        protected override void OnStop()
        {
            ShowFadeAndPopup(false);
        }

        protected override void AddEventHandlers() 
        {
            _mapUnlockPopup.Submitted += MapUnlockPopupOnSubmitButtonClicked;
            _mapUnlockPopup.Closed += MapUnlockPopupOnCloseButtonClicked;
        }
        
        protected override void RemoveEventHandlers() 
        {
            _mapUnlockPopup.Submitted -= MapUnlockPopupOnSubmitButtonClicked;
            _mapUnlockPopup.Closed -= MapUnlockPopupOnCloseButtonClicked;
        }

        private void ShowFadeAndPopup(bool isShown)
        {
            // Toggling both here keeps the fade's visibility tied to this popup's lifetime.
            _mapUnlockPopup.SetActive(isShown);
            _popupManager.SetFadeActive(isShown);
        }

        private void MapUnlockPopupOnSubmitButtonClicked()
        {
            // True marks the unlock as accepted, and the close handler below reports false.
            Complete(new PopupControllerResult(this, true));
        }

        private void MapUnlockPopupOnCloseButtonClicked()
        {
            Complete(new PopupControllerResult(this, false));
        }
    }
}
