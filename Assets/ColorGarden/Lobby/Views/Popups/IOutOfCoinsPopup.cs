/*
 * Popup raised when coins run out; it reports an ad reward submission.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface IOutOfCoinsPopup : IPopup
    {
        event Action AdRewardSubmitted;
    }
}
