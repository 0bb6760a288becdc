/*
 * Serves as the gallery's version of the map tile controller. It keeps the inherited tile-access
 * handlers but replaces start and stop so that the gallery view appears only once a map is ready.
 * With NotLoadWorld set, the view shows at once. Otherwise the loading screen shows, the world is
 * navigated in the requested direction, and a one-shot MapLoaded handler reveals the gallery.
 */
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Game;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class GalleryMapController : MapTilesController
    {
        private readonly IGameLogicView _gameLogicView;
        private readonly IGalleryView _galleryView;
        private readonly ILoadingScreenView _loadingScreenView;
        private readonly ITileManager _tileManager;

        public GalleryMapController(IBlockBoxView blockBoxView, ITopPanelView topPanelView, IGameLogicView gameLogicView, IGalleryView galleryView,
            ILoadingScreenView loadingScreenView, ITileManager tileManager, IGameModel gameModel, EconomyController economyController,
            ControllerFactory controllerFactory) : base(blockBoxView, topPanelView, gameLogicView, gameModel, loadingScreenView, economyController, controllerFactory)
        {
            _gameLogicView = gameLogicView;
            _galleryView = galleryView;
            _loadingScreenView = loadingScreenView;
            _tileManager = tileManager;
        }
        
        /// <summary>
        /// The base OnStart is not called, so TileManager.Show and the base class's Id-based world
        /// load are skipped; only Direction is used when loading.
        /// </summary>
        protected override async void OnStart()
        {
            if (Data.NotLoadWorld)
            {
                _galleryView.SetActive(true);
                return;
            }
            
            _loadingScreenView.SetActiveAnimated(true);
            _tileManager.MapLoaded += TileManagerOnMapLoaded;
            _gameLogicView.NavigateWorld(Data.Direction);
        }

        private void TileManagerOnMapLoaded()
        {
            _galleryView.SetActive(true);
            // The handler detaches itself, so the gallery is revealed once per load and not on
            // later map loads.
            _tileManager.MapLoaded -= TileManagerOnMapLoaded;
        }

        protected override void OnStop()
        {
            // Also detaches here in case the controller stops before the map finishes loading;
            // removing a handler that is not attached does nothing.
            _tileManager.MapLoaded -= TileManagerOnMapLoaded;
            _galleryView.SetActive(false);
        }
    }
}
