/*
 * Marks the full audio manager; it adds nothing beyond the view-facing contract.
 */
namespace Infra.AudioManager
{
    public interface IAudioManager : IViewAudioManager
    {
    }
}
