/*
 * Request body that wraps player progress data under the userData field.
 */
using Assets.Core.HyperEngine.Scripts.Meta;

namespace ColorGarden.Dto.PlayerData
{
    public class PlayerDataRequest
    {
        public PlayerProgressData userData;
    }
}
