/*
 * Shows the tile map for one world and handles the top panel's tile requests. On start it either
 * keeps the current world (NotLoadWorld), loads a world by Id, or navigates in a direction,
 * showing the loading screen first. An energy-spending tile access checks the balance, may start
 * the refill timer, saves the tile as bought with energy, lowers energy and then bubbles a
 * SelectTileEvent. Without an energy cost the event is bubbled directly. Popups for missing
 * energy, tile confirmation and the map unlock animation run as child controllers.
 */
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Event;
using ColorGarden.Lobby.Model;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Game;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;
using System;
using UnityEngine;

namespace ColorGarden.Lobby.Controllers
{
    public class MapTilesController : ControllerBase
    {
        private readonly IBlockBoxView _blockBoxView;
        private readonly ITopPanelView _topPanelView;
        private readonly IGameLogicView _gameLogicView;
        private readonly ILoadingScreenView _loadingScreenView;
        private readonly IGameModel _gameModel;
        /// <summary>
        /// Protected so that GalleryMapController can read the same start data.
        /// </summary>
        protected MapDto Data;
        private EconomyController _economyController;

        /// <summary>
        /// True once current energy has reached or passed the top panel maximum, so energy above
        /// the cap also counts as full.
        /// </summary>
        private bool IsEnergyEqualOrMoreThenCap => GameManager.instance.GetBlockEnergy().Amount >= _topPanelView.MaxEnergyAmount;
       
        public MapTilesController(IBlockBoxView blockBoxView, ITopPanelView topPanelView,IGameLogicView gameLogicView, IGameModel gameModel,
            ILoadingScreenView loadingScreenView, EconomyController economyController, ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _blockBoxView = blockBoxView;
            _topPanelView = topPanelView;
            _gameLogicView = gameLogicView;
            _loadingScreenView = loadingScreenView;
            _gameModel = gameModel;
            _economyController = economyController;
        }

        protected override void SetArg(object arg)
        {
            Data = arg as MapDto;
        }
        
        protected override void AddEventHandlers()
        {
            _topPanelView.AttemptTileAccess += TopPanelViewOnAttemptTileAccess;
            _topPanelView.OpenTilePopup += TopPanelOnOpenTilePopup;
            _topPanelView.OpenMapUnlockAnimationPopup += TopPanelOnOpenMapUnlockAnimationPopup;
        }
         
        protected override void RemoveEventHandlers()
        {
            _topPanelView.AttemptTileAccess -= TopPanelViewOnAttemptTileAccess;
            _topPanelView.OpenTilePopup -= TopPanelOnOpenTilePopup;
            _topPanelView.OpenMapUnlockAnimationPopup -= TopPanelOnOpenMapUnlockAnimationPopup;
        }
        
        protected override void OnStart()
        {
            TileManager.instance.Show(true);
            
            // With NotLoadWorld set, the already loaded world stays; the tile map has still been
            // shown above.
            if (Data.NotLoadWorld)
            {
                return;
            }

            if (Data.Id != null)
            {
                // Avoids showing the loading screen again if it is already up.
                if (!_loadingScreenView.IsShown)
                {
                    _loadingScreenView.SetActiveAnimated(true);
                }
                _gameLogicView.GameModel.LoadWorld(Data.Id);
            }
            else
            {
                _loadingScreenView.SetActiveAnimated(true);
                _gameLogicView.NavigateWorld(Data.Direction);
            }
        }

        protected override void OnStop()
        {
            TileManager.instance.Show(false);
            base.OnStop();
        }

        private void TopPanelViewOnAttemptTileAccess(Vector2Int coords, bool spendEnergy)
        {
            if (spendEnergy)
            {
                var tileData = _gameLogicView.GameModel.GetCurrentTileData(coords);
                // Too little energy opens the out-of-energy popup and returns without dispatching
                // a SelectTileEvent, so the lobby keeps running.
                if (GameManager.instance.GetBlockEnergy().Amount < tileData.EnergyCost)
                {
                    OpenOutOfEnergyPopup();
                    return;
                }

                // Starts the refill timer only when spending drops energy from full to below the
                // cap. With max 10, energy 10 and cost 3, the result 7 is below 10, so the next
                // update is set EnergyTimerPeriod hours from now. With energy 15 and cost 3, the
                // result 12 is still full, so no timer starts. The check must run before energy is
                // lowered, because it reads the pre-spend amount.
                if (IsEnergyEqualOrMoreThenCap && (GameManager.instance.GetBlockEnergy().Amount - tileData.EnergyCost) < _topPanelView.MaxEnergyAmount)
                {
                    _economyController.SetEnergyUpdateDate(DateTime.Now.AddHours(_topPanelView.GameResourcesConfig.EnergyTimerPeriod));
                }

                // The tile state is flagged as bought with energy and saved before the energy is
                // deducted.
                var savedTileState = _gameModel.SetCurrentLevelState(coords);
                savedTileState.IsBoughtByEnergy = true;
                _gameModel.SaveTile(savedTileState);

                UpdateEnergyAmount(GameManager.instance.GetBlockEnergy().Amount - tileData.EnergyCost, BlockEnergyType.Normal,
                    "TileAccess", spendEnergy);
            }
            
            // Reached with or without spending; LobbyController completes with these coordinates.
            DispatchBubblingEvent(new SelectTileEvent(coords, spendEnergy));
        }
        
        private async void OpenOutOfEnergyPopup()
        {
            var result = await this.CreateAndAddController<OutOfEnergyPopupController, PopupControllerResult>();
            if (result.IsCompleted && result.Result.Submitted)
            {
                // The payment page opens only after the player submits the popup, and its result
                // is not awaited.
                this.CreateAndAddController<PaymentPageController, ControllerResultBase>("OutOfEnergyPopup/RefillClicked");
            }
        }
        
        private async void TopPanelOnOpenTilePopup(Vector2Int tileCoord)
        {
            var result = await this.CreateAndAddController<SpentEnergyForColorTilePopupController, PopupControllerResult>(tileCoord);
            if (result.IsCompleted && result.Result.Submitted)
            {
                // Re-enters the access path with spending on, so the energy checks still apply
                // after confirming.
                TopPanelViewOnAttemptTileAccess(tileCoord, true);
            }
        }
        
        private async void TopPanelOnOpenMapUnlockAnimationPopup(string starsAmount)
        {
            await this.CreateAndAddController<MapUnlockAnimatedPopupController, PopupControllerResult>(starsAmount);
        }

        private void UpdateEnergyAmount(int updatedEnergyAmount,BlockEnergyType blockEnergyType, string triggeredBy, bool spendEnergy = false)
        {
            GameManager.instance.UpdateBlockEnergyAmount(updatedEnergyAmount, blockEnergyType, triggeredBy, spendEnergy);
            UpdateEnergyView();
        }

        private void UpdateEnergyView()
        {
            // At or above the cap, the timer label reads Full and the energy timer is reset to
            // DateTime.MinValue; the amount label is updated in every case.
            if (IsEnergyEqualOrMoreThenCap)
            {
                _blockBoxView.TimeValue = "Full";
                GameManager.instance.UpdateBlockEnergyTimer(DateTime.MinValue);
            }
            _blockBoxView.BlockEnergyAmount = GameManager.instance.GetBlockEnergy().Amount;
        }
    }
}
