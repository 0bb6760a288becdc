/*
 * Runs one tile-building play session. On start it launches child controllers, builds the blocks
 * for the tile at the given placement and subscribes to BlockManager block clicks. Each click may
 * charge for a decoration, then colors the block, moves CurrentYHeight up a row when the model's
 * CurrentTiles count reaches zero, grants stars and saves the block. The session ends through the
 * back button, which sends analytics and saves only if something was colored, or through a
 * finished VIP purchase; both complete with an empty result. SetArg must supply TileBuilderData
 * before OnStart reads it.
 */
using System;
using Assets.Scripts;
using ColorGarden.Lobby.Controllers;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Player;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Game.CustomViews;
using Game.Scripts.Model;
using Game.Scripts.UI;
using Game.Scripts.UI.Game;
using Game.Scripts.UI.GameTopPanel;
using Infra.AtoB;
using Infra.AudioManager;
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.TileBuilder
{
    public class TileBuilderController : ControllerWithResultBase<TileBuilderResult>
    {
        private readonly GameModel _gameModel;
        private readonly IGameLogicView _gameLogicView;
        private readonly IGameUIManager _gameUiManager;
        private readonly IGameManager _gameManager;
        private readonly ITileProgressView _tileProgressView;
        private readonly ITileBackButtonView _tileBackButtonView;
        private readonly IPanner _panner;
        private readonly IResetPositionButtonView _resetPositionButtonView;
        private readonly IUserDataService _userDataService;
        private readonly IUserModel _userModel;
        private readonly IAudioManager _audioManager;
        private TileBuilderData _data;
        /// <summary>
        /// Real time at Initialize; SendTilePlayedAnalytics subtracts it to get the play length in
        /// seconds.
        /// </summary>
        private float _startPlayTime;
        private bool _isColored;
        /// <summary>
        /// This and the coins counter below count only the current session and are reset in
        /// Initialize.
        /// </summary>
        private int _earnedStarsPerPlaySession;
        private double _coinsSpendPerPlaySession;

        public TileBuilderController(ControllerFactory controllerFactory, IGameLogicView gameLogicView,
            IGameUIManager gameUiManager, IGameManager gameManager,
            ITileProgressView tileProgressView, ITileBackButtonView tileBackButtonView,
            IPanner panner, IUserModel userModel, 
            IResetPositionButtonView resetPositionButtonView, IUserDataService userDataService,
            IAudioManager audioManager) :
            base(controllerFactory)
        {
            _gameModel = gameLogicView.GameModel;
            _gameLogicView = gameLogicView;
            _gameUiManager = gameUiManager;
            _gameManager = gameManager;
            _tileProgressView = tileProgressView;
            _tileBackButtonView = tileBackButtonView;
            _panner = panner;
            _resetPositionButtonView = resetPositionButtonView;
            _userDataService = userDataService;
            _userModel = userModel;
            _audioManager = audioManager;
        }

        protected override void OnStart()
        {
            // Child controllers start before Initialize. BlockSelectorController receives the same
            // level placement used to build the blocks.
            CreateAndStart<TopPanelController>();
            CreateAndStart<BlockSelectorController>(new BlockSelectorData(_data.LevelPlacement));
            CreateAndStart<TileController>();
            CreateAndStart<ShareTileController>();
            CreateAndStart<SaveDataController>();
            _tileProgressView.SetActive(true);
            _tileBackButtonView.SetActiveAnimated(true);
            Initialize();
        }

        protected override void OnStop()
        {
            // Stops the "TileBuilder" sound group and drops both BlockManager subscriptions,
            // because that singleton outlives this controller. base.OnStop runs last.
            _audioManager.StopSounds("TileBuilder", true);
            _tileProgressView.SetActive(false);
            _tileBackButtonView.SetActiveAnimated(false);
            _gameUiManager.ExitGame();
            _gameUiManager.ShowDecorationHint(false);
            _resetPositionButtonView.SetActiveAnimated(false);
            BlockManager.instance.BlockPointerDown -= OnBlockClicked;
            BlockManager.instance.BlockClicked -= OnBlockClicked;
            BlockManager.instance.Show(false);
            base.OnStop();
        }

        protected override void SetArg(object arg)
        {
            // The cast throws if arg is not a TileBuilderData; a null arg leaves _data null, and
            // OnStart would then fail.
            _data = (TileBuilderData)arg;
        }

        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();
            _gameUiManager.StarArrived += GameUiManagerOnStarArrived;
            _tileBackButtonView.Clicked += TileBackButtonViewOnClicked;
            _resetPositionButtonView.Clicked += ResetPositionButtonViewOnClicked;
            _gameManager.VipPurchaseCompleted += GameManagerOnVipPurchaseCompleted;
            _gameManager.AnimateStars += OnAnimateStars;
        }

        protected override void RemoveEventHandlers()
        {
            _gameUiManager.StarArrived -= GameUiManagerOnStarArrived;
            _tileBackButtonView.Clicked -= TileBackButtonViewOnClicked;
            _resetPositionButtonView.Clicked -= ResetPositionButtonViewOnClicked;
            _gameManager.VipPurchaseCompleted -= GameManagerOnVipPurchaseCompleted;
            _gameManager.AnimateStars -= OnAnimateStars;
            base.RemoveEventHandlers();
        }

        private void GameManagerOnVipPurchaseCompleted()
        {
            // A VIP purchase ends the session without the back button's analytics or server save.
            Complete(new TileBuilderResult());
        }

        private void Initialize()
        {
            GameUIManager.instance.SetState(ScreenStates.Game);
            // Resets the per-session counters so each start measures only its own session.
            _startPlayTime = Time.realtimeSinceStartup;
            _isColored = false;
            _earnedStarsPerPlaySession = 0;
            _coinsSpendPerPlaySession = 0.0;

            TileMapData tileDate = _gameModel.GetCurrentTileData(_data.LevelPlacement.x, _data.LevelPlacement.y);
            TileState tileState = _gameModel.SetCurrentLevelState(_data.LevelPlacement);
            // Removing the handlers before adding them keeps repeated calls from subscribing
            // twice. Removing a handler that is not subscribed does nothing.
            BlockManager.instance.BlockPointerDown -= OnBlockClicked;
            BlockManager.instance.BlockClicked -= OnBlockClicked;
            BlockManager.instance.BuildAllBlocksForTile(tileDate, tileState);
            BlockManager.instance.BlockPointerDown += OnBlockClicked;
            BlockManager.instance.BlockClicked += OnBlockClicked;
            BlockManager.instance.Show(true);
            // Play resumes at the saved completed height, and AllRowLevelsCompleted compares that
            // height with the level Height.
            _gameModel.CurrentYHeight = tileState.CompletedHight;
            bool isAllRowLevelsCompleted = AllRowLevelsCompleted();
            if (!isAllRowLevelsCompleted)
            {
                // Loads the remaining block count for the current row. CheckLevelComplete then
                // advances at once if that count is already zero.
                _gameModel.CurrentTiles = _gameModel.GetCurrentLevelAllRemainingBlocksForHeightLevel(_gameModel.CurrentYHeight);
                CheckLevelComplete();
                if (tileState.CompletedHight > 1)
                {
                    _gameUiManager.ShowDecorationHint(true);
                }
            }

            // When every row is done the event reports height 2; otherwise it reports the saved
            // completed height.
            DispatchDivingEvent(new TileLayoutChangedEvent(isAllRowLevelsCompleted ? 2 : tileState.CompletedHight));

            _tileProgressView.AddStars(_gameModel.CurrentLevelState.EarnedStars, false);
            _tileProgressView.SetStarsProgress(_gameModel.CalculateStarProgression());
            GameUIManager.instance.updateAllStars();
            _panner.EnteredGameMode();
            _resetPositionButtonView.SetActiveAnimated(true);

            // The entry sound plays only when energy was spent to enter the tile.
            if (_data.SpendEnergy)
            {
                string audioFileFileName = string.Format("NewTileSelectPopup_{0}", UnityEngine.Random.Range(0, 2));//it can be 0 or 1.
                _audioManager.PlaySound(audioFileFileName, "TileBuilder", PlayType.Global, isLooped: false);
            }
            SendTileStartedAnalytics(_data.SpendEnergy);
        }

        private void SendTileStartedAnalytics(bool spendEnergy)
        {
            var tileStartedEventData = new TileStartedEventData
            {
                MapId = _gameModel.CurrentMapDescription.id,
                TileCost = spendEnergy ? _gameModel.CurrenLevelData.EnergyCost : 0,
                TileId = _gameModel.CurrentLevelState.GetTileStateKey(),
                IsVip = _gameModel.CurrenLevelData.IsVIP
            };
            AnalyticsManager.SendTileStartedEvent(tileStartedEventData);
        }

        private void SendTilePlayedAnalytics()
        {
            var tilePlayed = new TilePlayedAnalytics
            {
                StarsWon = _earnedStarsPerPlaySession,
                MapId = _gameModel.CurrentMapDescription.id,
                TotalStarsWon = _gameModel.CurrentLevelState.EarnedStars,
                MissingBlockAmount = GetMissingBlocksAmount(),
                PlayLength = Time.realtimeSinceStartup - _startPlayTime,
                MissingBlocks = _gameModel.GetMissingBlocks(_gameModel.CurrentLevelState, _gameModel.CurrenLevelData),
                TileId = _gameModel.CurrentLevelState.GetTileStateKey(),
                IsVip = _gameModel.CurrenLevelData.IsVIP,
                CoinsSpend = _coinsSpendPerPlaySession,
                IsFinished = _gameModel.CurrentLevelState.EarnedStars == 3
            };

            // The session's coins are added to the level state each time this runs. It runs only
            // from the back button, and only after something was colored.
            _gameModel.CurrentLevelState.CoinsSpent += _coinsSpendPerPlaySession;
            AnalyticsManager.SendTilePlayedEvent(tilePlayed);
        }

        private int GetMissingBlocksAmount()
        {
            int missingBlocksAmount = 0;
            // Sums the remaining blocks over rows 0 to Height - 1; for Height 3 that is rows 0, 1
            // and 2.
            for (int i = 0; i < _gameModel.CurrenLevelData.Height; i++)
            {
                missingBlocksAmount += _gameModel.GetCurrentLevelAllRemainingBlocksForHeightLevel(i);
            }

            return missingBlocksAmount;
        }

        private void CheckLevelComplete()
        {
            // Nothing happens until the current row's block count reaches zero. In the click path,
            // UpdateLevelRow has already raised CurrentYHeight by then.
            if (_gameModel.CurrentTiles == 0)
            {
                // Reaching the decoration height means the base rows are done, so
                // BaseLevelFinished handles the move into decorations.
                if (_gameModel.CurrentYHeight == TileMapData.DECORATION_HEIGHT)
                {
                    BaseLevelFinished();
                }
                else
                {
                    if (AllRowLevelsCompleted())
                    {
                        DispatchDivingEvent(new LevelCompletedEvent());
                        _audioManager.PlaySound("TileCompleted", "TileBuilder", PlayType.Global, isLooped: false);
                        _gameLogicView.TriggerDecorationsComplete();
                        _gameUiManager.ShowDecorationHint(false);
                    }
                    else
                    {
                        // For any other row, the next row is revealed and its full block count
                        // becomes the new CurrentTiles.
                        BlockManager.instance.SetRowVisibility(_gameModel.CurrentYHeight, true);
                        _gameModel.CurrentTiles = _gameModel.GetAllBlocksForHeightLevel(_gameModel.CurrentYHeight, _gameModel.CurrenLevelData);
                        DispatchDivingEvent(new TileLayoutChangedEvent(_gameModel.CurrentYHeight));
                    }
                }
            }
        }

        private bool AllRowLevelsCompleted()
        {
            // Rows count from zero, so CurrentYHeight equal to Height means the height has moved
            // past the last row.
            return _gameModel.CurrenLevelData.Height == _gameModel.CurrentYHeight;
        }

        private void TileBackButtonViewOnClicked()
        {
            _audioManager.PlaySound("ButtonClicked", AudioDescriptions.UIandGameSource, PlayType.Global, isLooped: false);
            // Leaving without coloring anything sends no play analytics and does not save to the
            // server.
            if (_isColored)
            {
                SendTilePlayedAnalytics();
                SaveUserDataToServer();
            }
            Complete(new TileBuilderResult());
        }
        
        private void GameUiManagerOnStarArrived(int count)
        {
            _tileProgressView.AddStars(count, animate: true);
        }

        private void ResetPositionButtonViewOnClicked()
        {
            _audioManager.PlaySound("ButtonClicked", "TileBuilder", PlayType.Global, isLooped: false);
            _panner.ResetPosition();
            _panner.ResetZoom();
        }

        private void SaveUserDataToServer()
        {
            // Saves through the model first, then sends its UserProgression to the user data
            // service with the controller's StopToken.
            _gameModel.SaveUserData();
            _userDataService.SaveUserData(_gameModel.UserProgression, StopToken);
        }

        /// <summary>
        /// Resets the camera and saves the tile. If the decoration row has no blocks,
        /// StartAdvanceLevel finishes the level and this returns early. Otherwise the completion
        /// animation plays, and only after it the hint and the next row appear.
        /// </summary>
        private async void BaseLevelFinished()
        {
            _panner.ResetZoom();
            _panner.ResetPosition();
            _gameModel.SaveTile(_gameModel.CurrentLevelState);

            if (!StartAdvanceLevel())
            {
                return;
            }

            DispatchDivingEvent(new LevelCompletedEvent());

            await _gameUiManager.ShowLevelCompleteAnimation(StopToken);
            _gameUiManager.ShowDecorationHint(true);

            DispatchDivingEvent(new TileLayoutChangedEvent(_gameModel.CurrentYHeight));
            BlockManager.instance.SetRowVisibility(_gameModel.CurrentYHeight, true);
        }

        private bool StartAdvanceLevel()
        {
            // A zero count sets CurrentYHeight to Height, so AllRowLevelsCompleted becomes true,
            // and the level completion event is sent here. Otherwise the count seeds CurrentTiles
            // for the new row.
            int blocksLeftForNextLevel = _gameModel.GetAllBlocksForHeightLevel(_gameModel.CurrentYHeight, _gameModel.CurrenLevelData);
            if (blocksLeftForNextLevel == 0)
            {
                //no more blocks, level is compeleted.
                _gameModel.CurrentYHeight = _gameModel.CurrenLevelData.Height;
                DispatchDivingEvent(new LevelCompletedEvent());
                _gameLogicView.TriggerDecorationsComplete();
                return false;
            }

            _gameModel.CurrentTiles = blocksLeftForNextLevel;
            return true;
        }
        
        private void OnBlockClicked(DraggbleObject dragObj)
        {
            TileBlockView tileBlock = dragObj as TileBlockView;
            // The purchase check comes first, so a shortage changes no state and only opens the
            // out-of-coins popup.
            if (!TryToBuyDecoration(tileBlock))
            {
                ShowOutOfCoinsPopup();
                return;
            }

            // ColorIt's result only decides whether the sound plays. The counters and saving below
            // run whenever the purchase passes.
            var isColored =  tileBlock.ColorIt();

            if (isColored)
            {
                // Random.Range with int bounds excludes the maximum, so the sound index is 0 to 8.
                _audioManager.PlaySound(string.Format("Coloring_{0}", UnityEngine.Random.Range(0, 9)), "TileBuilder", PlayType.Global, isLooped: false);
            }

            _isColored = true;
            _gameModel.CurrentTiles--;

            if (BlockManager.instance.ReduceRequirementOfType(tileBlock.Id, tileBlock.Coord.y))
            {
                DispatchDivingEvent(new BlockCompletedEvent(tileBlock.Id));// we need go to the next tile of real tile selector
            }

            // The row must advance before the star and completion checks, because both read the
            // new height. For example, coloring the last block of the row below the decoration
            // height sets CurrentTiles to 0 and the height to DECORATION_HEIGHT. That grants the
            // first star if none was earned, and then calls BaseLevelFinished.
            UpdateLevelRow();
            CheckUserBenefitsAfterColoring(tileBlock);

            CheckLevelComplete();
            // The block is saved with the height as it stands after any row advance.
            SaveBlock(tileBlock);
            
            _tileProgressView.SetStarsProgress(_gameModel.CalculateStarProgression());
        }

        private async void ShowOutOfCoinsPopup()
        {
            var result = await this.CreateAndAddController<OutOfCoinsPopupController, PopupControllerResult>();
            // The store opens only when the popup completed and the player submitted it.
            if (result.IsCompleted && result.Result.Submitted)
            {
                MainUI.instance.OpenStore("Request Pay for Coins");
            }
        }

        private void SaveBlock(TileBlockView tileBlockView)
        {
            GameManager.instance.SaveBlockState(_gameModel.CurrentLevelState, tileBlockView, _gameModel.CurrentYHeight);
        }

        private bool TryToBuyDecoration(TileBlockView tileBlockView)
        {
            // Only blocks at or above the decoration height cost coins, charged at the level's
            // DecorationCost. Lower blocks always pass.
            if (tileBlockView.DecorationLevel >= TileMapData.DECORATION_HEIGHT)
            {
                bool isDecorationBought = TryToBuyDecoration(_gameModel.CurrenLevelData.DecorationCost);
                if (isDecorationBought)
                {
                    _coinsSpendPerPlaySession += _gameModel.CurrenLevelData.DecorationCost;
                }

                return isDecorationBought;
            }
            return true;
        }

        private bool TryToBuyDecoration(float price)
        {
            // For example, 100 paid coins and a price of 30 store 70 and refresh the top panel. A
            // price of 120 gives -20, so it returns false and the coins stay unchanged.
            double coinsLeft = GameManager.instance.GetPaidCoinsAmount() - price;

            if (coinsLeft < 0)
            {
                return false;
            }

            GameManager.instance.UpdateCoinsAmount(coinsLeft);
            TopPanelView.instance.UpdateCoinsAmount(GameManager.instance.GetPaidCoinsAmount());
            return true;
        }

        //Level Row is the Height Level
        private void UpdateLevelRow()
        {
            // The height moves up at most one row per click, and only once the row's count is
            // zero.
            if (_gameModel.CurrentTiles == 0)
            {
                _gameModel.CurrentYHeight++;
            }
        }

        private void CheckUserBenefitsAfterColoring(TileBlockView tileBlockView)
        {
            // The first star is given for clearing the last base row with no stars yet. The second
            // is given once half of the decoration row is complete and one star is held.
            if (_gameModel.CurrentTiles == 0 && _gameModel.CurrentYHeight == TileMapData.DECORATION_HEIGHT && _gameModel.CurrentLevelState.EarnedStars == 0)
            {
                _gameLogicView.TriggerStarsPrizeReach(prizeAmount: 1, tileBlockView);
                _audioManager.PlaySound("FlyingStar", "TileBuilder", PlayType.Global, isLooped: false);
                // UpdateEarnedStarsAndHarvesting receives the new total (1, 2 or 3), not an
                // increment.
                _gameModel.UpdateEarnedStarsAndHarvesting(1);
                _earnedStarsPerPlaySession++;
            }
            else if (_gameModel.CurrentYHeight == TileMapData.DECORATION_HEIGHT && _gameModel.IsHalfOfRowAlreadyCompleted() && _gameModel.CurrentLevelState.EarnedStars == 1)
            {
                _gameLogicView.TriggerStarsPrizeReach(prizeAmount: 1, tileBlockView);
                _audioManager.PlaySound("FlyingStar", "TileBuilder", PlayType.Global, isLooped: false);
                _gameModel.UpdateEarnedStarsAndHarvesting(2);
                _earnedStarsPerPlaySession++;
            }

            if (AllRowLevelsCompleted() && _gameModel.CurrentLevelState.EarnedStars < 3)
            {
                // Grants whatever is missing up to three. For example, with 1 earned the prize and
                // session count grow by 2 before the total is set to 3, so the difference must be
                // read before the update.
                _gameLogicView.TriggerStarsPrizeReach(prizeAmount: 3 - _gameModel.CurrentLevelState.EarnedStars, tileBlockView);
                _audioManager.PlaySound("FlyingStar", "TileBuilder", PlayType.Global, isLooped: false);
                _earnedStarsPerPlaySession += 3 - _gameModel.CurrentLevelState.EarnedStars;
                _gameModel.UpdateEarnedStarsAndHarvesting(3);
            }
        }

        private async void OnAnimateStars(AtoBDataBase atoBData)
        {
            // Waits for the star-flight controller to finish before updating the star counts.
            await this.CreateAndAddController<AtoBController, ControllerResultBase>(atoBData);
            StarWasMoved();
        }

        private void StarWasMoved()
        {
            // The top panel gets the level's star total only while a level state exists. The user
            // model gains one star on every call either way.
            if (_gameModel.CurrentLevelState != null)
            {
                _gameUiManager.UpdateTopPanelStars(_gameModel.CurrentLevelState.EarnedStars);
            }
            //do not need to call SaveUserData since we already set these values in the model
            _userModel.AddStars(1);
        }
    }
}
