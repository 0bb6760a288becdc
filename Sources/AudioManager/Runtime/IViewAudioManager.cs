/*
 * Audio operations available to views: playing a named sound and stopping sounds by tag.
 */
namespace Infra.AudioManager
{
    public interface IViewAudioManager
    {
        void PlaySound(string soundName, string tag = "", PlayType playType = PlayType.OneShot, bool isLooped = false);

        void StopSounds(string tag, bool immediately);
    }
}
