/*
 * Empty response body type with no fields for callers to read.
 */
namespace ColorGarden.Dto.PlayerData
{
    public class SetPlayerDataResponse
    {
    }
}
