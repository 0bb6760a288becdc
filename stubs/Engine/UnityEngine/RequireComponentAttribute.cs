// Stand-in for UnityEngine.RequireComponentAttribute.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type requiredComponent)
        {
            RequiredType = requiredComponent;
        }

        public Type RequiredType { get; }
    }
}
