/*
 * Hosts the lobby's gallery mode. On start it creates a map selector in gallery mode and a gallery
 * map controller for the current map without reloading it. It also hides the lobby buttons and
 * marks the navigation bar as gallery. Map selection events replace the gallery map controller
 * with one that navigates in the chosen direction. Closing the gallery view bubbles
 * ShowGalleryEvent(false) upward, and stopping undoes the button and navigation bar changes.
 */
using Assets.Scripts;
using ColorGarden.Lobby.Event;
using ColorGarden.Lobby.Model;
using ColorGarden.Lobby.Views;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.UI.GameTopPanel;
using Infra.AudioManager;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class GalleryNavigatorController : ControllerBase
    {
        private readonly IBottomPanelView _bottomPanelView;
        private readonly ITopPanelView _topPanelView;
        private readonly IWorldNavigationBarView _worldNavigationBar;

        private readonly IGameLogicView _gameLogicView;
        private readonly IGalleryView _galleryView;
        private readonly IAudioManager _audioManager;

        private GalleryMapController _galleryMapController;
        
        public GalleryNavigatorController(IBottomPanelView bottomPanelView, ITopPanelView topPanelView, IWorldNavigationBarView worldNavigationBar,
            IGameLogicView gameLogicView, IGalleryView galleryView, ControllerFactory controllerFactory, IAudioManager audioManager)
            : base(controllerFactory)
        {
            _bottomPanelView = bottomPanelView;
            _topPanelView = topPanelView;
            _worldNavigationBar = worldNavigationBar;
            _gameLogicView = gameLogicView;
            _galleryView = galleryView;
            _audioManager = audioManager;
        }
        
        protected override void OnStart()
        {
            CreateAndStart<MapSelectorController>(true);
            // The current map's name becomes the Id, and NotLoadWorld keeps the already loaded
            // world instead of loading it again.
            var mapId = _gameLogicView.GameModel.CurrentMapData.Name;
            _galleryMapController = CreateAndStart<GalleryMapController>(new MapDto(){Id = mapId, NotLoadWorld = true});

            _bottomPanelView.UpdateLobbyButtons(false);
            _worldNavigationBar.IsGallery = true;
            // Called after IsGallery changes on both start and stop, so the top panel re-evaluates
            // its locked-map display for the current mode.
            _topPanelView.HandleLockedMap();
        }

        protected override void OnStop()
        {
            _bottomPanelView.UpdateLobbyButtons(true);
            _worldNavigationBar.IsGallery = false;
            _topPanelView.HandleLockedMap();
        }

        protected override bool HandleEvent(object e)
        {
            switch (e)
            {
                case SelectMapEvent selectMapEvent:
                    if (_galleryMapController != null)
                    {
                        // Only one gallery map controller is kept: the old one is removed before
                        // the new one starts.
                        RemoveController(_galleryMapController);
                    }

                    _galleryMapController = CreateAndStart<GalleryMapController>(new MapDto
                    {
                        Direction = selectMapEvent.Direction
                    });
                    return true;
            }

            return base.HandleEvent(e);
        }
        
        protected override void AddEventHandlers()
        {
            _galleryView.Closed += GalleryViewOnClosed;
        }
         
        protected override void RemoveEventHandlers()
        {
            _galleryView.Closed -= GalleryViewOnClosed;
        }

        private void GalleryViewOnClosed()
        {
            _audioManager.PlaySound("ButtonClicked");
            // LobbyController answers this event by removing this navigator and starting the map
            // navigator.
            DispatchBubblingEvent(new Event.ShowGalleryEvent(false));
        }
    }
}
