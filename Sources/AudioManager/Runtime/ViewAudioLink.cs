/*
 * An asset that gives views access to the audio manager. The manager lives in a static field, so
 * every instance returns the last one registered, or null before any registration.
 */
using UnityEngine;

namespace Infra.AudioManager
{
    public class ViewAudioLink : ScriptableObject
    {
        private static IViewAudioManager _viewAudioManager;

        public IViewAudioManager ViewAudioManager => _viewAudioManager;

        internal static void Register(IViewAudioManager viewAudioManager)
        {
            _viewAudioManager = viewAudioManager;
        }
    }
}
