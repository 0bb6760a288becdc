/*
 * Holds a constant string used as an audio identifier.
 */
namespace Infra.AudioManager
{
    public static class AudioDescriptions
    {
        public const string UIandGameSource = "UIandGameSource";
    }
}
