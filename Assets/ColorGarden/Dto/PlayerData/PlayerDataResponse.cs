/*
 * Response body that wraps player progress data under the userData field.
 */
using Assets.Core.HyperEngine.Scripts.Meta;

namespace ColorGarden.Dto.PlayerData
{
    public class PlayerDataResponse
    {
        public PlayerProgressData userData;
    }
}
