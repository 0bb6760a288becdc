/*
 * View contract for the energy box: takes a timer string and an energy count, and raises a
 * buy-coins click.
 */
using System;

namespace Game.Scripts.UI.GameTopPanel
{
    public interface IBlockBoxView
    {
        event Action AddMoreCoinsClicked;

        string TimeValue { set; }

        int BlockEnergyAmount { set; }
    }
}
