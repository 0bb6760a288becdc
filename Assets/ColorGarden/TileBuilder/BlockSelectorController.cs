/*
 * Controls the block selector panel for one tile, chosen by the grid position passed in
 * BlockSelectorData. On start it loads that tile's map data from the game model and shows the
 * panel. After that, game events refill the buttons when the layout height changes, mark finished
 * blocks, and hide the panel when the level completes. A click on a block button opens the VIP
 * popup for a VIP block when the user has no subscription. Otherwise it selects the block and
 * activates and highlights its tiles through BlockManager.
 */
using System.Collections.Generic;
using Assets.Scripts;
using ColorGarden.Lobby.Controllers;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Model;
using Infra.AudioManager;
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.TileBuilder
{
    /// <summary>
    /// Argument for BlockSelectorController. LevelPlacement holds the tile's x and y grid
    /// coordinates.
    /// </summary>
    public class BlockSelectorData
    {
        public Vector2Int LevelPlacement { get; set; }

        public BlockSelectorData(Vector2Int levelPlacement)
        {
            LevelPlacement = levelPlacement;
        }
    }

    public class BlockSelectorController : ControllerBase
    {
        private readonly IBlockSelector _blockSelector;
        private readonly IAudioManager _audioManager;
        private readonly GameModel _gameModel;
        private readonly IUserModel _userModel;
        
        /// <summary>
        /// Set by SetArg before OnStart. OnStart reads it to find the tile.
        /// </summary>
        private BlockSelectorData _data;
        /// <summary>
        /// Loaded in OnStart and read by SetBlockButtons on every layout change.
        /// </summary>
        private TileMapData _tileData;


        public BlockSelectorController(
            ControllerFactory controllerFactory,
            IBlockSelector blockSelector,
            IUserModel userModel,
            IGameLogicView gameLogicView,
            IAudioManager audioManager) : base(controllerFactory)
        {
            _gameModel = gameLogicView.GameModel;
            _blockSelector = blockSelector;
            _userModel = userModel;
            _audioManager = audioManager;
        }


        protected override void SetArg(object arg)
        {
            // SetArg must receive a BlockSelectorData. Any other type leaves _data null, and
            // OnStart then fails when it reads LevelPlacement.
            _data = arg as BlockSelectorData;
        }

        protected override void OnStart()
        {
            // The tile data has to be loaded here, before any TileLayoutChangedEvent arrives,
            // because SetBlockButtons builds the buttons from it.
            _tileData = _gameModel.GetCurrentTileData(_data.LevelPlacement.x, _data.LevelPlacement.y);
            _blockSelector.SetActiveAnimated(true);
        }

        protected override void OnStop()
        {
            // The panel is hidden and cleaned before the base stop runs.
            _blockSelector.SetActiveAnimated(false);
            _blockSelector.Clean();
            base.OnStop();
        }

        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();

            _blockSelector.BlockButtonClicked += BlockSelectorOnBlockButtonClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _blockSelector.BlockButtonClicked -= BlockSelectorOnBlockButtonClicked;

            base.RemoveEventHandlers();
        }

        protected override bool HandleEvent(object e)
        {
            // The three events handled here return false without calling the base handler. Every
            // other event goes to the base handler.
            switch (e)
            {
                case LevelCompletedEvent _:
                    _blockSelector.SetActiveAnimated(false);
                    return false;
                
                case TileLayoutChangedEvent tileLayoutChangedEvent:
                    SetBlockButtons(tileLayoutChangedEvent.LayoutHeight);
                    _blockSelector.SetActiveAnimated(true);
                    return false;
                
                case BlockCompletedEvent blockCompletedEvent:
                    _blockSelector.MarkCompleted(blockCompletedEvent.BlockId);
                    return false;
                
                default:
                    return base.HandleEvent(e);
            }
        }

        private async void BlockSelectorOnBlockButtonClicked(int blockId)
        {
            _audioManager.PlaySound("ButtonClicked", "TileBuilder", PlayType.OneShot);
            
            var blockData = BlockManager.instance.GetBlockData(blockId);
            // A VIP block chosen by an unsubscribed user only opens the popup. The block is not
            // selected and its tiles are not activated.
            if (blockData.IsVIP && !_userModel.IsVIPSubscribed)
            {
                await this.CreateAndAddController<VipPopupController,ControllerResultBase>(
                    "Pressed premium decoration");
            }
            else
            {
                _blockSelector.SelectButton(blockId);
                BlockManager.instance.ActivateTilesByType(blockData.Id);
                BlockManager.instance.HighlightTilesByType(blockData.Id);
            }
        }

        /// <summary>
        /// Builds one button per block group in the tile's ordered block list for the given layout
        /// height. The whole set is handed to the selector in one call.
        /// </summary>
        private void SetBlockButtons(int height)
        {
            var buttons = new List<BlockButtonInfo>();
            var blocks = _tileData.GetTileBlocksOrdered(height);
            foreach (var blockGroup in blocks)
            {
                var blockData = BlockManager.instance.GetBlockData(blockGroup.Key);

                //check if this block is complete
                bool isComplete = BlockManager.instance.IsCompletedBlock(blockData.Id, height);

                // Blocks at or above TileMapData.DECORATION_HEIGHT cost the tile's DecorationCost,
                // and lower blocks are free. For example, with a DecorationCost of 50, every
                // decoration-height button shows 50 and every lower one shows 0.
                long price = height >= TileMapData.DECORATION_HEIGHT ? _tileData.DecorationCost : 0;
                
                buttons.Add(new BlockButtonInfo
                {
                    BlockData = blockData,
                    IsCompleted = isComplete,
                    Price = price
                });
            }

            _blockSelector.SetButtons(buttons);
        }
    }
}
