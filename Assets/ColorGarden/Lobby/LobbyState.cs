/*
 * Enumerates the situations from which the lobby is entered.
 */
namespace ColorGarden.Lobby
{
    public enum LobbyState
    {
        StartApp,
        FromTile,
        Reload
    }
}
