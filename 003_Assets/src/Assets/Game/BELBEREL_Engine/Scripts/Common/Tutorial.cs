namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class Tutorial : MonoSingleton<Tutorial>
    {
        public bool IsInTutorial { get; private set; }

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
        }
    }
}
