/*
 * Tile progress view that adds stars and sets a progress value.
 */
using Game.BELBEREL_Engine.Scripts.Common;

namespace Game.Scripts.UI.Game
{
    public interface ITileProgressView : IView
    {
        void AddStars(int count, bool animate);

        void SetStarsProgress(float progress);
    }
}
