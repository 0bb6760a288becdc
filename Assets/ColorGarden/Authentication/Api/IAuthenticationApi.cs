/*
 * Contract for standalone registration, login with the resulting token, and session refresh.
 */
using System.Threading.Tasks;
using ColorGarden.Dto.Authentication;

namespace ColorGarden.Authentication.Api
{
    public interface IAuthenticationApi
    {
        Task<RegistrationResponse> StandaloneRegister();
        Task<LoginResponse> StandaloneLogin(string loginToken);
        Task<RefreshResponse> Refresh(string refreshToken);
    }
}
