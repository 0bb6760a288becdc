/*
 * Animated reset-position button view that reports clicks.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace Game.Scripts.Game.CustomViews
{
    public interface IResetPositionButtonView : IAnimatedView
    {
        event Action Clicked;
    }
}
