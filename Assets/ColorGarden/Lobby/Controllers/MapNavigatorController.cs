/*
 * Hosts the lobby's normal map mode. It starts a map selector in non-gallery mode and a
 * MapTilesController for the map chosen by GetMapData. When asked to check for a new world and one
 * is waiting to be unlocked, it shows the unlock popup. Map selection events replace the tile
 * controller with one that navigates in the chosen direction, and accepting the unlock popup loads
 * the unlocked world behind a loading screen.
 */
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Event;
using ColorGarden.Lobby.Model;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;
using System.Linq;

namespace ColorGarden.Lobby.Controllers
{
    public class MapNavigatorController : ControllerBase
    {
        private readonly IGameLogicView _gameLogicView;
        private readonly ITopPanelView _topPanelView;
        private readonly ILoadingScreenView _loadingScreenView;
        private MapTilesController _mapTilesController;
        private MapNavigatorData _data;

        public MapNavigatorController(IGameLogicView gameLogicView, ITopPanelView topPanelView, ILoadingScreenView loadingScreenView, ControllerFactory controllerFactory)
            : base(controllerFactory)
        {
            _gameLogicView = gameLogicView;
            _topPanelView = topPanelView;
            _loadingScreenView = loadingScreenView;
        }
        
        protected override void SetArg(object arg)
        {
            // Read in OnStart and GetMapData, so the controller needs a MapNavigatorData argument.
            _data = arg as MapNavigatorData;
        }
        
        protected override void OnStart()
        {
            CreateAndStart<MapSelectorController>(false);
            _mapTilesController = CreateAndStart<MapTilesController>(GetMapData());

            if (_data.CheckNewWorld && TopPanelView.instance.NextUnlockWorld != null)
            {
                ShowMapUnlockPopup();
            }
           
        }

        protected override bool HandleEvent(object e)
        {
            switch (e)
            {
                case SelectMapEvent selectMapEvent:
                    if (_mapTilesController != null)
                    {
                        // The old tile controller is removed before its replacement starts, so
                        // only one tile controller runs.
                        RemoveController(_mapTilesController);
                    }

                    _mapTilesController = CreateAndStart<MapTilesController>(new MapDto
                    {
                        Direction = selectMapEvent.Direction,
                    });

                    return true;
            }

            return base.HandleEvent(e);
        }

        private async void ShowMapUnlockPopup()
        {
            var mapName = TopPanelView.instance.NextUnlockWorld.MapName;
            var result = await this.CreateAndAddController<MapUnlockPopupController, PopupControllerResult>(mapName);
            // The world loads only when the popup completes and was submitted; the loading screen
            // shown here is hidden by LobbyController's MapLoaded handler.
            if (result.IsCompleted && result.Result.Submitted)
            {
                _loadingScreenView.SetActiveAnimated(true);
                _gameLogicView.GameModel.LoadWorld(_topPanelView.NextUnlockWorld.MapId);
            }
        }
        
        private MapDto GetMapData()
        {
            // Preference order is the last map played, then the map matching the current map's
            // name, then the first map in the game data.
            var playerProgressData = PlayerProgression.GetPlayerProgress();
            if (playerProgressData.LastMapPlayed != null)
            {
                // NotLoadWorld is the inverse of ReloadWorld; the lobby start passes ReloadWorld
                // true, so the tile controller loads this map.
                return new MapDto
                {
                    Id = playerProgressData.LastMapPlayed,
                    NotLoadWorld = !_data.ReloadWorld
                };
            }
            
            var currentMapData = _gameLogicView.GameModel.CurrentMapData;
            var allMaps = _gameLogicView.GameModel.GameData.maps;
            // With no current map data, the first map is taken directly; a current name with no
            // match falls back to the first map below. The game data must hold at least one map,
            // because First throws on an empty list.
            var firstMap = currentMapData != null ? allMaps.FirstOrDefault(m => m.id == currentMapData.Name) : allMaps.First();
            
            if (firstMap == null)
            {
                firstMap = allMaps.First();
            }
            return new MapDto
            {
                Id = firstMap.id,
                NotLoadWorld = !_data.ReloadWorld
            };
        }
    }
}
