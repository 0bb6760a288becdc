/*
 * Panning contract: game-mode entry, and position and zoom resets.
 */
namespace Game.BELBEREL_Engine.Scripts.Common
{
    public interface IPanner
    {
        void EnteredGameMode();

        void ResetPosition();

        void ResetZoom();
    }
}
