// Stand-in for UnityEngine.TooltipAttribute.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// Drops the text, which Unity keeps in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
