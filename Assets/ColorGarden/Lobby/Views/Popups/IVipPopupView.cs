/*
 * VIP view that requests audio and exposes a gradient colour. It declares its own Closed event
 * rather than deriving from IPopup.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using Infra.AudioManager;
using UnityEngine;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface IVipPopupView : IView, IViewAudioRequester
    {
        event Action Closed;
        Color Gradient { get; }
    }
}
