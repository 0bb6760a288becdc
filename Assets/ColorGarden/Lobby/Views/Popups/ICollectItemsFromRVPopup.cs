/*
 * Popup that accepts an amount as a write-only string and also acts as a Besier point target.
 */
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface ICollectItemsFromRVPopup : IPopup, IBesierPointable
    {
        string Amount { set; }
    }
}
