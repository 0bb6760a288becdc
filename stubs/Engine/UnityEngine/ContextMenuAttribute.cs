// Stand-in for UnityEngine.ContextMenuAttribute.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenuAttribute : Attribute
    {
        /// <summary>
        /// itemName is not stored.
        /// </summary>
        public ContextMenuAttribute(string itemName)
        {
        }
    }
}
