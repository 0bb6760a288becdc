/*
 * Base popup view that raises events when closed or submitted.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface IPopup : IView
    {
        event Action Closed;
        event Action Submitted;
    }
}
