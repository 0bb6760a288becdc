/*
 * Popup raised when energy runs out; it reports an ad reward submission.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface IOutOfEnergyPopup : IPopup
    {
        event Action AdRewardSubmitted;
    }
}
