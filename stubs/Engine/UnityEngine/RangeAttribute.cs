// Stand-in for UnityEngine.RangeAttribute.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Ignores min and max, which Unity keeps in public fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }
}
