/*
 * Holds the lobby state to apply and whether to reload it.
 */
namespace ColorGarden.Lobby
{   
    public class LobbyData
    {
        public LobbyState LobbyState { get; set; }
        public bool Reload { get; set; } = false;
    }
}
