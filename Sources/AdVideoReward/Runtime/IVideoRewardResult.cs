/*
 * An empty marker interface for the result of a rewarded video, declaring no members.
 */
namespace Infra.AdVideoReward
{
    public interface IVideoRewardResult
    {
    }
}
