/*
 * Checks each sound request against AudioList and keeps a record of looped sounds with their tag
 * and play type, logging every play and stop. PlaySound first removes conflicting looped entries,
 * then records the new sound if it loops. StopSounds and the play-type rules both remove entries
 * through StopLooped. Constructing an instance also registers it as the shared view audio manager.
 */
using System;
using System.Collections.Generic;
using XLog;

namespace Infra.AudioManager
{
    public class AudioManager : IAudioManager
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AudioManager));

        private readonly AudioList _audioList;
        private readonly List<(string Name, string Tag, PlayType PlayType)> _loopedSounds =
            new List<(string Name, string Tag, PlayType PlayType)>();

        public AudioManager(AudioList audioList)
        {
            _audioList = audioList;
            // Registration replaces whichever manager was registered before.
            ViewAudioLink.Register(this);
        }

        public void PlaySound(string soundName, string tag = "", PlayType playType = PlayType.OneShot, bool isLooped = false)
        {
            if (!_audioList.Sounds.Contains(soundName))
            {
                Log.Warn($"Sound '{soundName}' is not in the audio list");
                return;
            }

            // Music replaces any looped music, and Single replaces looped copies of the same name;
            // other play types stop nothing.
            if (playType == PlayType.Music)
            {
                StopLooped(s => s.PlayType == PlayType.Music);
            }
            else if (playType == PlayType.Single)
            {
                StopLooped(s => s.Name == soundName);
            }

            if (isLooped)
            {
                // Duplicates are kept, so looping the same OneShot sound twice records two
                // entries.
                _loopedSounds.Add((soundName, tag, playType));
            }

            Log.Debug($"Play '{soundName}' tag '{tag}' {playType}{(isLooped ? " looped" : string.Empty)}");
        }

        /// <summary>
        /// immediately only changes the log text; every looped entry with this tag is removed.
        /// </summary>
        public void StopSounds(string tag, bool immediately)
        {
            Log.Debug($"Stop sounds tag '{tag}'{(immediately ? " immediately" : string.Empty)}");
            StopLooped(s => s.Tag == tag);
        }

        private void StopLooped(Predicate<(string Name, string Tag, PlayType PlayType)> match)
        {
            // FindAll returns a separate list, so logging finishes before RemoveAll changes the
            // stored list.
            foreach (var sound in _loopedSounds.FindAll(match))
            {
                Log.Debug($"Stop '{sound.Name}'");
            }

            _loopedSounds.RemoveAll(match);
        }
    }
}
