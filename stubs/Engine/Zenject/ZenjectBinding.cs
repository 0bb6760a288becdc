// Stands in for Zenject's ZenjectBinding: binds scene components into their SceneContext's container.
using System;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public class ZenjectBinding : MonoBehaviour
    {
        public enum BindTypes
        {
            Self,
            AllInterfaces,
            AllInterfacesAndSelf
        }

        public Component[] Components { get; set; } = new Component[0];

        public string Identifier { get; set; }

        public BindTypes BindType { get; set; } = BindTypes.AllInterfacesAndSelf;

        internal void Bind(DiContainer container)
        {
            var id = string.IsNullOrEmpty(Identifier) ? null : Identifier;
            foreach (var component in Components)
            {
                var type = component.GetType();
                var contracts = BindType == BindTypes.Self ? new Type[0] : type.GetInterfaces();
                if (BindType != BindTypes.AllInterfaces)
                    contracts = contracts.Prepend(type).ToArray();
                foreach (var contract in contracts)
                    container.BindInstance(contract, id, component);
            }
        }
    }
}
