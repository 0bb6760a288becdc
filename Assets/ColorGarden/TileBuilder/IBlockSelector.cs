/*
 * Animated block selector that reports clicks by block id. Its buttons are set from a list, and
 * individual blocks can be selected or marked completed by id. Clean clears the selector.
 */
using System;
using System.Collections.Generic;
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.TileBuilder
{
    public interface IBlockSelector : IAnimatedView
    {
        event Action<int> BlockButtonClicked;
        void SetButtons(List<BlockButtonInfo> buttonsInfos);
        void SelectButton(int blockId);
        void MarkCompleted(int blockId);
        void Clean();
    }
}
