/*
 * Response body carrying renewed session and refresh token strings.
 */
namespace ColorGarden.Dto.Authentication
{
    public class RefreshResponse
    {
        public string sessionToken;
        public string refreshToken;
    }
}
