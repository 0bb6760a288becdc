/*
 * Empty abstract ScriptableObject base for game configuration assets.
 */
using UnityEngine;

namespace Assets.Core.HyperEngine.Scripts.Engine.Config
{
    public abstract class BaseGameConfiguration : ScriptableObject
    {
    }
}
