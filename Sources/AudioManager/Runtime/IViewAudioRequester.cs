/*
 * Implemented by objects that accept a view audio manager through a setter.
 */
namespace Infra.AudioManager
{
    public interface IViewAudioRequester
    {
        IViewAudioManager ViewAudioManager { set; }
    }
}
