/*
 * Drives the popup that asks the player to spend energy on a tile. The tile coordinate comes in
 * through SetArg. OnStart uses it to fill the popup with the tile's energy cost, preview image and
 * coordinate, then shows the popup over a fade and plays the open sound. Submit completes with
 * Submitted true and close completes with false. Stopping hides the popup and fade and plays the
 * close sound.
 */
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views.Popups;
using Game.Scripts.Game.Popups;
using Game.Scripts.UI.GameTopPanel;
using Infra.AudioManager;
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.Lobby.Controllers
{
    public class SpentEnergyForColorTilePopupController : ControllerWithResultBase<PopupControllerResult>
    {
        private readonly ISpentEnergyForColorTilePopup _tilePopup;
        private readonly IPopupManager _popupManager;
        private readonly Assets.Scripts.IGameLogicView _gameLogic;
        private readonly ITopPanelView _topPanel;
        private readonly ITileImageProvider _tileProvider;
        private readonly IAudioManager _audioManager;
        private Vector2Int _tileCoord;

        public SpentEnergyForColorTilePopupController(
            ISpentEnergyForColorTilePopup tilePopup,
            IPopupManager popupManager,
            Assets.Scripts.IGameLogicView gameLogicView,
            ITopPanelView topPanel,
            ITileImageProvider tileProvider,
            ControllerFactory controllerFactory,
            IAudioManager audioManager) : base(controllerFactory)
        {
            _tilePopup = tilePopup;
            _popupManager = popupManager;
            _gameLogic = gameLogicView;
            _topPanel = topPanel;
            _tileProvider = tileProvider;
             _audioManager = audioManager;
        }

        protected override void SetArg(object arg)
        {
            // The argument must be a boxed Vector2Int, because any other type throws
            // InvalidCastException on unboxing. OnStart reads this field, so it has to be set
            // before start.
            _tileCoord = (Vector2Int)arg;
        }

        protected override void OnStart()
        {
            InitializeTilePopup(_tilePopup);
            // Stops whatever plays in the "Popup" group before the open sound starts.
            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound(SoundType.PopupOpen.ToString(), "Popup", PlayType.Single);
            ShowFadeAndPopup(true);
        }

        protected override void OnStop()
        {
            // Hides first, then plays the close sound, in the same order OnStart uses.
            ShowFadeAndPopup(false);

            _audioManager.StopSounds("Popup", true);
            _audioManager.PlaySound(SoundType.PopupClose.ToString(), "Popup", PlayType.Single);
        }

        protected override void AddEventHandlers()
        {
            _tilePopup.Submitted += TilePopupOnSubmitButtonClicked;
            _tilePopup.Closed += TilePopupOnCloseButtonClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _tilePopup.Submitted -= TilePopupOnSubmitButtonClicked;
            _tilePopup.Closed -= TilePopupOnCloseButtonClicked;
        }

        private void InitializeTilePopup(ISpentEnergyForColorTilePopup tilePopup)
        {
            var mapData = _gameLogic.GameModel.CurrentMapData;

            // The energy cost is looked up in the current map's tile data at the popup's
            // coordinate.
            _tilePopup.SetEnergyCount(_gameLogic.GameModel.GetTileMapData
                (mapData.Name, _tileCoord.x, _tileCoord.y).EnergyCost);
            _tilePopup.SetPreviewTileImage(_tileProvider.GetTileImage(mapData.Name, _tileCoord));
            _tilePopup.SetTileCoord(_tileCoord);
        }
                
        private void ShowFadeAndPopup(bool isShown)
        {
            // Popup and fade are toggled together so neither stays visible alone.
            _tilePopup.SetActive(isShown);
            _popupManager.SetFadeActive(isShown);
        }

        private void TilePopupOnSubmitButtonClicked()
        {
            Complete(new PopupControllerResult(this, true));
        }

        private void TilePopupOnCloseButtonClicked()
        {
            Complete(new PopupControllerResult(this, false));
        }
    }
}
