// Stands in for Zenject's [Inject] attribute.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }
}
