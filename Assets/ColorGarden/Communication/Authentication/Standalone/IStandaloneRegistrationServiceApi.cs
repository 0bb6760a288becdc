/*
 * Contract for the standalone registration call that yields a registration response.
 */
using System.Threading.Tasks;
using ColorGarden.Dto.Authentication;

namespace ColorGarden.Communication.Authentication.Standalone
{
    public interface IStandaloneRegistrationServiceApi
    {
        Task<RegistrationResponse> Register();
    }
}
