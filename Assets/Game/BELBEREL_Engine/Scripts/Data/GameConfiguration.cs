/*
 * Singleton whose DebugMode reports Debug.isDebugBuild, which is true in development builds and in
 * the editor.
 */
using UnityEngine;

namespace Assets.Game.BELBEREL_Engine.Scripts.Data
{
    public class GameConfiguration : MonoSingleton<GameConfiguration>
    {
        public static bool DebugMode => Debug.isDebugBuild;

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
        }
    }
}
