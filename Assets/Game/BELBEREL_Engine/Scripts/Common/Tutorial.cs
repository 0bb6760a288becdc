/*
 * Singleton exposing IsInTutorial; its init and destroy hooks do nothing.
 */
namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class Tutorial : MonoSingleton<Tutorial>
    {
        public bool IsInTutorial { get; }

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
        }
    }
}
