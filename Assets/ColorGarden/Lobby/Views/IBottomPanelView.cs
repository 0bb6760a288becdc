/*
 * View contract giving access to the bottom panel buttons and to their lobby visibility.
 */
using Game.BELBEREL_Engine.Scripts.Common;

namespace ColorGarden.Lobby.Views
{
    public interface IBottomPanelView : IView
    {
        IBottomPanelButtons Buttons { get; }

        void UpdateLobbyButtons(bool isLobby);
    }
}
