/*
 * View that can also be shown or hidden with animation.
 */
namespace Game.BELBEREL_Engine.Scripts.Common
{
    public interface IAnimatedView : IView
    {
        void SetActiveAnimated(bool value);
    }
}
