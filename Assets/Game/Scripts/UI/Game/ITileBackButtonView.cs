/*
 * Animated back button view that reports clicks.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace Game.Scripts.UI.Game
{
    public interface ITileBackButtonView : IAnimatedView
    {
        event Action Clicked;
    }
}
