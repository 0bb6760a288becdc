/*
 * Animated loading screen view that can report whether it is shown.
 */
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden
{
    public interface ILoadingScreenView : IAnimatedView
    {
        bool IsShown { get; }
    }
}
