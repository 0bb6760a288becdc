/*
 * Coin counter view contract with two click events: one to add more coins and one to collect
 * harvested coins.
 */
using System;

namespace Game.Scripts.UI.GameTopPanel
{
    public interface ICoinsView
    {
        event Action AddMoreCoinsClicked;

        event Action CollectHarvestedCoinsClicked;
    }
}
