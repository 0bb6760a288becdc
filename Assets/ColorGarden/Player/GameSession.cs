/*
 * Holds the current UserSession, which UpdateUserSession replaces outright; it stays null until
 * first set.
 */
namespace ColorGarden.Player
{
    public class GameSession
    {
        public UserSession UserSession { get; private set; }

        public void UpdateUserSession(UserSession userSession)
        {
            UserSession = userSession;
        }
    }
}
