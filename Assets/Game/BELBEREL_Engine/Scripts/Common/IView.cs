/*
 * Minimal view contract: show or hide.
 */
namespace Game.BELBEREL_Engine.Scripts.Common
{
    public interface IView
    {
        void SetActive(bool value);
    }
}
