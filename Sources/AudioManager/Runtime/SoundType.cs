/*
 * Names the popup open and popup close sound kinds.
 */
namespace Infra.AudioManager
{
    public enum SoundType
    {
        PopupOpen,
        PopupClose
    }
}
