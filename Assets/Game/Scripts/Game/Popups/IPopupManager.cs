/*
 * Popup manager contract for toggling the background fade.
 */
namespace Game.Scripts.Game.Popups
{
    public interface IPopupManager
    {
        void SetFadeActive(bool isActive);
    }
}
