/*
 * Popup contract that adds no members to IPopup.
 */
namespace ColorGarden.Lobby.Views.Popups
{
    public interface IVipMemberPopup : IPopup
    {
    }
}
