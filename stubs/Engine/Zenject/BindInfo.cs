// Stands in for Zenject's binding data: one provider shared by all contracts of one Bind call.
using System;

namespace Zenject
{
    internal class BindInfo
    {
        private object _instance;
        private bool _created;

        public BindInfo(Type concrete)
        {
            Concrete = concrete;
        }

        public Type Concrete { get; set; }
        public object Id { get; set; }
        public bool Single { get; set; }
        public bool NonLazy { get; set; }
        public Func<DiContainer, object> Create { get; set; }

        public object GetInstance(DiContainer container)
        {
            if (Create == null)
                return Single ? container.GetSingle(Concrete) : container.Instantiate(Concrete);
            if (!Single)
                return Create(container);
            if (!_created)
            {
                _instance = Create(container);
                _created = true;
            }
            return _instance;
        }
    }
}
