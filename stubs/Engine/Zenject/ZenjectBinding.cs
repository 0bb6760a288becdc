// Stands in for Zenject's ZenjectBinding: binds scene components into their SceneContext's container.
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public class ZenjectBinding : MonoBehaviour
    {
        public Component[] Components { get; set; }

        public string Identifier { get; set; }

        internal void Bind(DiContainer container)
        {
            foreach (var component in Components)
            {
                var type = component.GetType();
                // Always binds type and interfaces; Zenject's default binds type only.
                foreach (var contract in type.GetInterfaces().Prepend(type))
                    container.BindInstance(contract, Identifier, component);
            }
        }
    }
}
