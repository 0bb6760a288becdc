/*
 * Play modes; AudioManager treats only Music and Single specially when starting a sound.
 */
namespace Infra.AudioManager
{
    public enum PlayType
    {
        OneShot,
        Single,
        GenericSound,
        Global,
        PartSound,
        Play,
        Music
    }
}
