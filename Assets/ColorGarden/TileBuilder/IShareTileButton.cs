/*
 * Animated share button contract: a click event plus write-only reward amount and interactable
 * state.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.TileBuilder
{
    public interface IShareTileButton : IAnimatedView
    {
        event Action Clicked;

        long ShareReward { set; }

        bool IsInteractable { set; }
    }
}
