/*
 * A lobby view whose map-unlock effect can be switched on or off.
 */
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Views
{
    public interface IMapUnlockEffect : IView
    {
        void SetEffectActive(bool isActive);
    }
}
