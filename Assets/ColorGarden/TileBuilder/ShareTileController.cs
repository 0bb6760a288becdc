/*
 * Shows a share button in the tile builder once the layout grows past height 1 outside the
 * tutorial, and handles clicks on it. A click saves a photo, opens the native share sheet, adds
 * the pending share coins to the paid coins, marks the level as shared and saves the tile. Because
 * the level is then marked as shared, later showings offer a reward of zero. _isShown stops layout
 * events from showing the button a second time, and it lets OnStart show the button again if the
 * controller restarts.
 */
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden.Lobby.Controllers;
using Infra.Controllers.Core;
using NativeShare = global::NativeShare;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using UnityEngine;

namespace ColorGarden.TileBuilder
{
    public class ShareTileController : ControllerBase
    {
        private const string ShareTitle = "Share your garden";
        private const string ShareText = "Color Garden - Build by number";
        
        private readonly IShareTileButton _shareTileButton;
        private readonly IPhotoshootHelper _photoshootHelper;
        private readonly IGameManager _gameManager;
        private readonly ITopPanelView _topPanelView;
        private readonly IGameLogicView _gameLogicView;
        private readonly IGameModel _gameModel;

        /// <summary>
        /// Set the first time the button is shown. Nothing in this class resets it.
        /// </summary>
        private bool _isShown;
        /// <summary>
        /// Reward credited by the next click. It is zero once the level has been shared.
        /// </summary>
        private long _shareCoins;

        public ShareTileController(ControllerFactory controllerFactory, 
            IShareTileButton shareTileButton, 
            IPhotoshootHelper photoshootHelper, 
            IGameManager gameManager, 
            IGameModel gameModel, 
            ITopPanelView topPanelView, 
            IGameLogicView gameLogicView) : base(controllerFactory)
        {
            _shareTileButton = shareTileButton;
            _photoshootHelper = photoshootHelper;
            _gameManager = gameManager;
            _topPanelView = topPanelView;
            _gameLogicView = gameLogicView;
            _gameModel = gameModel;
        }

        protected override void OnStart()
        {
            if (_isShown)
            {
                ShowShare();
            }
        }

        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();

            _shareTileButton.Clicked += ShareTileButtonOnClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _shareTileButton.Clicked -= ShareTileButtonOnClicked;

            base.RemoveEventHandlers();
        }

        protected override bool HandleEvent(object e)
        {
            switch (e)
            {
                case TileLayoutChangedEvent tileLayoutChangedEvent:
                    // A layout height of 1 does nothing. The first change to a height of 2 or more
                    // outside the tutorial shows the button, and later changes are ignored.
                    if (!_isShown && tileLayoutChangedEvent.LayoutHeight > 1 
                                  && !Tutorial.instance.IsInTutorial)
                    {
                        _isShown = true;
                        ShowShare();
                    }

                    return false;
                
                default:
                    return false;
            }
        }

        protected override void OnStop()
        {
            _shareTileButton.SetActive(false);
            base.OnStop();
        }

        private void ShowShare()
        {
            // The reward is SharePrizeAmount from the resources config, or 0 when the level's
            // DidShare flag is already true.
            _shareCoins = _gameLogicView.GameModel.CurrentLevelState.DidShare ? 0 : _topPanelView.GameResourcesConfig.SharePrizeAmount;
            _shareTileButton.ShareReward = _shareCoins;
            _shareTileButton.SetActiveAnimated(true);
        }

        private void ShareTileButtonOnClicked()
        {
            // The button is disabled at the start of the handler and re-enabled at its end.
            _shareTileButton.IsInteractable = false;

            string filePath =  _photoshootHelper.SavePhotoForSharing();

            new global::NativeShare()
                .SetSubject(Application.productName)
                .SetTitle(ShareTitle)
                .SetText(ShareText)
                .AddFile(filePath)
                .Share();

            Debug.Log("Sharing");

            // Nothing here checks the outcome of the share sheet. The coins are credited as soon
            // as Share has been called.
            PaidCoins paidCoins = _gameManager.GetPaidCoins();
            paidCoins.Amount += _shareCoins;
            _topPanelView.UpdateCoinsAmount(paidCoins.Amount);
            // Both the shown reward and the pending amount drop to zero, so a second click in the
            // same session credits nothing.
            _shareTileButton.ShareReward = 0;
            _shareCoins = 0;
            
            // Saving DidShare with the tile makes ShowShare compute a reward of 0 the next time
            // the button is shown.
            _gameLogicView.GameModel.CurrentLevelState.DidShare = true;
            _gameModel.SaveTile(_gameLogicView.GameModel.CurrentLevelState);

            _shareTileButton.IsInteractable = true;
        }
    }
}
