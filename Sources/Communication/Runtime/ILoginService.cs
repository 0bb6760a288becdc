/*
 * Runs authentication asynchronously and reports whether it succeeded.
 */
using System.Threading.Tasks;

namespace Infra.Communication
{
    public interface ILoginService
    {
        Task<bool> Authenticate();
    }
}
