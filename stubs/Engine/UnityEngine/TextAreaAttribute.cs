// Stand-in for UnityEngine.TextAreaAttribute.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        /// <summary>
        /// Ignores both line counts, which Unity keeps in public fields.
        /// </summary>
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}
