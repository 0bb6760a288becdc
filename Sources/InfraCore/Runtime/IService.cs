/*
 * An async initialization contract that takes a token signalling stop.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Infra.Core
{
    public interface IService
    {
        Task Initialize(CancellationToken stopToken);
    }
}
