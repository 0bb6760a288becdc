/*
 * Pair of session and refresh token strings, fixed at construction in readonly fields.
 */
namespace ColorGarden.Player
{
    public class UserSession
    {
        public readonly string SessionToken;
        public readonly string RefreshToken;

        public UserSession(string sessionToken, string refreshToken)
        {
	        SessionToken = sessionToken;
	        RefreshToken = refreshToken;
        }
    }
}
