/*
 * Shows the VIP purchase popup and restores the lobby UI when it closes. SetArg stores the string
 * saying what triggered it, which goes into both analytics events. Showing hides the currency bar
 * and lobby buttons, applies the popup's gradient, plays the open sound and logs the shown event.
 * Closing, whether by the view or by a finished VIP purchase, reverses those steps, logs the close
 * and completes.
 */
using ColorGarden.Lobby.Views;
using ColorGarden.Lobby.Views.Popups;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Game.Popups;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using Infra.AudioManager;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class VipPopupController : ControllerWithResultBase
    {
        private readonly IVipPopupView _vipPopupView;
        private readonly IWorldNavigationBarView _worldNavigationBar;
        private readonly IBottomPanelView _bottomPanelView;
        private readonly ITopPanelView _topPanelView;
        private readonly IGameUIManager _gameUIManager;
        private readonly IGameManager _gameManager;
        private readonly IGameModel _gameModel;
        private readonly IViewAudioManager _viewAudioManager;
        private readonly IAudioManager _audioManager;

        /// <summary>
        /// Trigger source set by SetArg and sent with both analytics events.
        /// </summary>
        private string _triggeredBy;

        public VipPopupController(IVipPopupView vipPopupView, IWorldNavigationBarView worldNavigationBar,
            IBottomPanelView bottomPanelView, ITopPanelView topPanelView,  IGameUIManager gameUIManager, IGameManager gameManager, IGameModel gameModel,
            ControllerFactory controllerFactory, IViewAudioManager viewAudioManager, IAudioManager audioManager) : base(controllerFactory)
        {
            _vipPopupView = vipPopupView;
            _worldNavigationBar = worldNavigationBar;
            _bottomPanelView = bottomPanelView;
            _topPanelView = topPanelView;
            _gameUIManager = gameUIManager;
            _gameManager = gameManager;
            _gameModel = gameModel;
            _viewAudioManager = viewAudioManager;
            _audioManager = audioManager;
        }

        protected override void SetArg(object arg)
        {
            // A reference cast, so null passes through, while any non-string argument throws
            // InvalidCastException.
            _triggeredBy = (string)arg;
        }

        protected override void OnStart()
        {
            ShowPopup();
        }

        protected override void AddEventHandlers()
        {
            _vipPopupView.Closed += VipPopupOnClosed;
            // A completed VIP purchase closes the popup through the same path as the close button.
            _gameManager.VipPurchaseCompleted += VipPopupOnClosed;
        }

        protected override void RemoveEventHandlers()
        {
            _vipPopupView.Closed -= VipPopupOnClosed;
            _gameManager.VipPurchaseCompleted -= VipPopupOnClosed;
        }

        private void ShowPopup()
        {
            _vipPopupView.ViewAudioManager = _viewAudioManager;
            _vipPopupView.SetActive(true);
            _topPanelView.ShowCurrencyBar(false);
            _bottomPanelView.UpdateLobbyButtons(false);
            // The gradient comes from the popup view and is applied as the game UI's bottom color.
            _gameUIManager.SetGradientBottomColor(_vipPopupView.Gradient);
            
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound(SoundType.PopupOpen.ToString(), "Popup", PlayType.Single);
            
            // Prices from the last unlocked map are stored on the analytics manager just before
            // the shown event is sent.
            AnalyticsManager.CurrentProductPrices = _gameModel.LastUnlockedMapData.ProductPrices;
            AnalyticsManager.SendPurchaseStorePopupEvent(AnalyticsPurchaseStorePopupAction.Shown, PurchaseStoreType.VIP, _triggeredBy);
        }

        private void HidePopup()
        {
            _vipPopupView.SetActive(false);
            // Undoes ShowPopup's changes to the top and bottom panels, then lets the top panel
            // handle a locked map.
            _topPanelView.ShowCurrencyBar(true);
            _bottomPanelView.UpdateLobbyButtons(true);
            _topPanelView.HandleLockedMap();

            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound(SoundType.PopupClose.ToString(), "Popup", PlayType.Single);

            AnalyticsManager.SendPurchaseStorePopupEvent(AnalyticsPurchaseStorePopupAction.Closed, PurchaseStoreType.VIP, _triggeredBy);
        }

        private void VipPopupOnClosed()
        {
            // The UI is restored and the close is logged before the controller completes.
            HidePopup();
            Complete(new ControllerResultBase(this));
        }
    }
}
