/*
 * Response body carrying the session and refresh tokens from login.
 */
namespace ColorGarden.Dto.Authentication
{
    public class LoginResponse
    {
        public string sessionToken;
        public string refreshToken;
    }
}
