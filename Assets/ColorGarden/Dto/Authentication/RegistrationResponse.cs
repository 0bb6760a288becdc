/*
 * Response body carrying the login token returned by registration.
 */
namespace ColorGarden.Dto.Authentication
{
    public class RegistrationResponse
    {
        public string LoginToken;
    }
}
