/*
 * Popup that receives a harvested amount as a double and reports submission with an ad.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface ICollectHarvestingPopup : IPopup
    {
        event Action OnSubmittedWithAd;
        void InitHarvestingAmount(double value);
    }
}
