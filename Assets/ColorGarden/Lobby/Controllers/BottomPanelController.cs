/*
 * Controls the lobby's bottom button bar. Starting the controller enables the lobby buttons, hands
 * the view audio manager to the buttons and shows the panel; stopping it reverses the buttons and
 * hides the panel. Each button click goes to its own destination: settings toggles the settings
 * popup, gallery raises a ShowGalleryEvent through the base class, and store opens a child
 * PaymentPageController. Every handler added in AddEventHandlers is removed in
 * RemoveEventHandlers, so the two must stay in step.
 */
using Infra.AudioManager;
using ColorGarden.Lobby.Event;
using ColorGarden.Lobby.Views;
using Game.Scripts.UI;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class BottomPanelController : ControllerBase
    {
        private readonly ISettingsPopup _settingsPopup;
        private readonly IBottomPanelView _bottomPanelView;

        private readonly IViewAudioManager _viewAudioManager; 

        public BottomPanelController(
            ISettingsPopup settingsPopup,
            IBottomPanelView bottomPanelView,
            ControllerFactory controllerFactory,
            IViewAudioManager viewAudioManager)
            : base(controllerFactory)
        {
            _settingsPopup = settingsPopup;
            _bottomPanelView = bottomPanelView;
            _viewAudioManager = viewAudioManager;
        }

        #region Methods

        protected override void OnStart()
        {
            _bottomPanelView.UpdateLobbyButtons(true);
            
            // The audio manager is passed to the buttons on every start, before the panel becomes
            // visible.
            _bottomPanelView.Buttons.ViewAudioManager = _viewAudioManager;

            _bottomPanelView.SetActive(true);
        }

        protected override void OnStop()
        {
            _bottomPanelView.UpdateLobbyButtons(false);
            _bottomPanelView.SetActive(false);
        }

        protected override void AddEventHandlers()
        {
            _bottomPanelView.Buttons.StoreClicked += ButtonsOnStoreClicked;
            _bottomPanelView.Buttons.SettingsClicked += ButtonsOnSettingsClicked;
            _bottomPanelView.Buttons.GalleryClicked += ButtonsOnGalleryClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _bottomPanelView.Buttons.StoreClicked -= ButtonsOnStoreClicked;
            _bottomPanelView.Buttons.SettingsClicked -= ButtonsOnSettingsClicked;
            _bottomPanelView.Buttons.GalleryClicked -= ButtonsOnGalleryClicked;
        }

        #endregion

        #region Private methods

        private void ButtonsOnSettingsClicked()
        {
            // An open popup is closed through Close(), while a closed one is opened by setting
            // IsActive directly.
            if (_settingsPopup.IsActive)
            {
                _settingsPopup.Close();
            }
            else
            {
                _settingsPopup.IsActive = true;
            }
        }

        private void ButtonsOnGalleryClicked()
        {
             // The gallery is not shown here; the event carries Visible = true and goes out
             // through the base class's bubbling dispatch.
             DispatchBubblingEvent(new ShowGalleryEvent(true));
        }
        
        private void ButtonsOnStoreClicked(string triggeredBy)
        {
            // The triggeredBy string from the click becomes the argument of the new
            // PaymentPageController.
            this.CreateAndAddController<PaymentPageController, ControllerResultBase>(triggeredBy);
        }

        #endregion
    }
}
