/*
 * Contract for saving and loading player progress. Both calls take a cancellation token and return
 * the matching server response types.
 */
using System.Threading;
using System.Threading.Tasks;
using Assets.Core.HyperEngine.Scripts.Meta;
using ColorGarden.Dto.PlayerData;

namespace ColorGarden.Player
{
    public interface IUserDataService
    {
        Task<SetPlayerDataResponse> SaveUserData(PlayerProgressData data, CancellationToken stopToken);
        Task<PlayerDataResponse> GetUserData(CancellationToken stopToken);
    }
}
