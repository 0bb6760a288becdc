// Stands in for Zenject's fluent binder chain returned by DiContainer.Bind.
using System;
using UnityEngine;

namespace Zenject
{
    public class ConcreteIdBinderGeneric<TContract>
    {
        private readonly BindInfo _info;

        internal ConcreteIdBinderGeneric(BindInfo info)
        {
            _info = info;
        }

        public ConcreteIdBinderGeneric<TContract> ToSelf()
            => this;

        public ConcreteIdBinderGeneric<TContract> To<TConcrete>()
        {
            _info.Concrete = typeof(TConcrete);
            return this;
        }

        public ConcreteIdBinderGeneric<TContract> FromInstance(TContract instance)
        {
            _info.Create = _ => instance;
            return this;
        }

        public ConcreteIdBinderGeneric<TContract> FromMethod(Func<InjectContext, TContract> method)
        {
            _info.Create = container => method(new InjectContext(container));
            return this;
        }

        public ConcreteIdBinderGeneric<TContract> FromComponentInNewPrefab(GameObject prefab)
        {
            _info.Create = container => container.InstantiatePrefab(prefab).GetComponent<TContract>();
            return this;
        }

        public ConcreteIdBinderGeneric<TContract> AsSingle()
        {
            _info.Single = true;
            return this;
        }

        public ConcreteIdBinderGeneric<TContract> AsTransient()
        {
            _info.Single = false;
            return this;
        }

        public void NonLazy()
            => _info.NonLazy = true;
    }
}
