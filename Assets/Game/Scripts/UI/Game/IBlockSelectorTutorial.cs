/*
 * Tutorial access to block buttons and pressing one by block id.
 */
using System.Collections.Generic;

namespace Game.Scripts.UI.Game
{
    public interface IBlockSelectorTutorial
    {
        List<IBlockButtonTutorial> GetTileButtons();

        void PressBlockWithId(int blockId);
    }
}
