/*
 * Animated map-unlock popup that requests audio, takes a stars amount as text, and raises
 * AnimationStarted. The open animation is started explicitly by the caller.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using Infra.AudioManager;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface IMapUnlockAnimatedPopup : IPopup, IViewAudioRequester
    {
        event Action AnimationStarted;
        string StarsAmount { set; }
        void PlayOpenAnimation();
    }
}
