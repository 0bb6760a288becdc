// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// Unlike Unity's, this discards oldName.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
