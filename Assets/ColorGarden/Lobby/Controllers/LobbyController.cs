/*
 * Runs the lobby screen until the player picks a tile or a VIP purchase popup completes, then
 * completes with a LobbyResult. On start it creates the top panel, bottom panel, VIP and save-data
 * child controllers plus a map navigator. It then runs the rate-us check when returning from a
 * tile, or starts background music on app start. A ShowGalleryEvent swaps between the map
 * navigator and the gallery navigator, removing the other one before creating the next. A loaded
 * map from the tile manager always hides the loading screen.
 */
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Event;
using ColorGarden.Lobby.Views;
using ColorGarden.VideoReward;
using Game.Scripts.Model;
using Game.Scripts.UI;
using Infra.AudioManager;
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.Lobby.Controllers
{
    public class LobbyController : ControllerWithResultBase<LobbyResult>
    {
        private readonly IGameManager _gameManager;
        private readonly IGameLogicView _gameLogicView;
        private readonly ISettingsPopup _settingsPopup;
        private readonly IAudioManager _audioManager;
        private readonly ILoadingScreenView _loadingScreenView;
        private readonly ITileManager _tileManager; 
        private readonly IUserModel _userModel;

        private MapNavigatorController _mapNavigatorController;
        private GalleryNavigatorController _galleryNavigatorController;

        /// <summary>
        /// Set from the start argument. OnStart reads LobbyState from it, so the controller must be
        /// given a LobbyData; any other argument leaves this null.
        /// </summary>
        private LobbyData _data;
        private readonly InterstitialVideoReward _interstitialVideoReward;

        public LobbyController(IGameManager gameManager, IGameLogicView gameLogicView, ISettingsPopup settingsPopup, IUserModel userModel, 
            ITileManager tileManager, ILoadingScreenView loadingScreenView, InterstitialVideoReward interstitialVideoReward,  
            ControllerFactory controllerFactory, IAudioManager audioManager) : base(controllerFactory)
        {
            _gameManager = gameManager;
            _gameLogicView = gameLogicView;
            _settingsPopup = settingsPopup;
            _audioManager = audioManager;
            _tileManager = tileManager;
            _loadingScreenView = loadingScreenView;
            _interstitialVideoReward = interstitialVideoReward;
            _userModel = userModel;
        }
        
        protected override void OnStart()
        {
            CreateAndStart<TopPanelController>();
            CreateAndStart<BottomPanelController>();
            CreateAndStart<VipController>();
            CreateAndStart<SaveDataController>();
            // The world is always reloaded on start, while the new-world unlock check runs only
            // when returning from a tile.
            ShowMapNavigator(true, _data.LobbyState == LobbyState.FromTile);

            GameUIManager.instance.SetState(ScreenStates.MainScreen);
            // Returning from a tile exits early, so music starts only for StartApp; other states
            // do nothing more.
            if (_data.LobbyState == LobbyState.FromTile)
            {
                TryToOpenRateUsPopup();
                return;
            }

            if (_data.LobbyState == LobbyState.StartApp)
            {
                _audioManager.PlaySound("Background", "", PlayType.Music, true);
            }
        }

        protected override void SetArg(object arg)
        {
            _data = arg as LobbyData;
        }

        protected override void AddEventHandlers()
        {
            // Base handlers are attached first and detached last, mirroring each other.
            base.AddEventHandlers();
            _gameLogicView.LoadTileRequest += GameLogicViewOnLoadTileRequest;
            _gameManager.VipPurchaseCompleted += GameManagerOnVipPurchaseCompleted;
            _tileManager.MapLoaded += TileManagerOnMapLoaded;
        }

        protected override void RemoveEventHandlers()
        {
            _gameManager.VipPurchaseCompleted -= GameManagerOnVipPurchaseCompleted;
            _gameLogicView.LoadTileRequest -= GameLogicViewOnLoadTileRequest;
            _tileManager.MapLoaded -= TileManagerOnMapLoaded;
            base.RemoveEventHandlers();
        }

        protected override bool HandleEvent(object e)
        {
            switch (e)
            {
                case SelectTileEvent selectTileEvent:
                    // Tile selection bubbled up from MapTilesController ends the lobby with the
                    // tile coordinates and whether energy was spent.
                    Complete(new LobbyResult(selectTileEvent.Coords, selectTileEvent.SpendEnergy));
                    return true;
                case ShowGalleryEvent showGalleryEvent:
                    if (showGalleryEvent.Visible)
                    {
                        ShowGallery();
                    }
                    else
                    {
                        // With the default arguments, returning from the gallery neither reloads
                        // the world nor checks for a newly unlocked one.
                        ShowMapNavigator();
                    }
                    return true;
            }
            return base.HandleEvent(e);
        }

        private void TileManagerOnMapLoaded()
        {
            // Hides the loading screen that the tile, gallery map or map navigator controllers
            // show before requesting a world.
            _loadingScreenView.SetActiveAnimated(false);
        }

        private async void GameManagerOnVipPurchaseCompleted()
        {
            // The lobby completes only if the VIP member popup completes; otherwise it keeps
            // running.
            var result = await this.CreateAndAddController<VipMemberPopupController, PopupControllerResult>();
            if (result.IsCompleted)
            {
                Complete(new LobbyResult(true));
            }
        }

        private void GameLogicViewOnLoadTileRequest(Vector2Int coords, bool spendEnergy)
        {
            // A tile load requested by the game logic view ends the lobby the same way a
            // SelectTileEvent does.
            Complete(new LobbyResult(coords, spendEnergy));
        }

        private void ShowGallery()
        {
            // Removing the map navigator first keeps the two navigators from running side by side.
            if (_mapNavigatorController != null)
            {
                RemoveController(_mapNavigatorController);
                _mapNavigatorController = null;
            }

            _galleryNavigatorController = CreateAndStart<GalleryNavigatorController>();
        }

        private void ShowMapNavigator(bool reloadWorld = false, bool checkNewWorld = false)
        {
            if (_galleryNavigatorController != null)
            {
                RemoveController(_galleryNavigatorController);
                _galleryNavigatorController = null;
            }

            _mapNavigatorController = CreateAndStart<MapNavigatorController>(new MapNavigatorData(reloadWorld, checkNewWorld));
        }

        private async void ShowIntersitial()
        {
            var stars = GameManager.instance.StarsCollected;
            
            if (stars is > 8  && !_userModel.IsVIPSubscribed)
            {
                await this.CreateAndAddController<global::Lobby.Controllers.AdRewardShowController, bool>(
                    new global::Lobby.Controllers.AdRewardShowArgs
                    {
                        RewardType = AdRewardType.Interstitial,
                        RewardValue = 0,
                        VideoReward = _interstitialVideoReward
                    });
            }
        }
        
        public void TryToOpenRateUsPopup()
        {
            if (GameManager.instance.NeedToShowRateUsPopup())
            {
                _settingsPopup.ShowRateUsPopup();
                // The rate-us status is saved right after the popup is shown.
                GameManager.instance.SaveRateUsStatus();
            }
        }
    }
}
