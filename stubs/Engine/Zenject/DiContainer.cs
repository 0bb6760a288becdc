// Stands in for Zenject's DiContainer: bindings, resolution, constructor and [Inject] member injection, parent lookup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    public class DiContainer
    {
        private readonly DiContainer _parent;
        private readonly List<KeyValuePair<Type, BindInfo>> _bindings = new List<KeyValuePair<Type, BindInfo>>();
        private readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();

        public DiContainer(DiContainer parent = null)
        {
            _parent = parent;
        }

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>()
            => AddBinding<TContract>(typeof(TContract));

        public ConcreteIdBinderGeneric<TContract> Bind<TContract, TContract2>()
            => AddBinding<TContract>(typeof(TContract), typeof(TContract2));

        public ConcreteIdBinderGeneric<TContract> BindInstance<TContract>(TContract instance)
            => Bind<TContract>().FromInstance(instance);

        public void Unbind<TContract>()
            => _bindings.RemoveAll(binding => binding.Key == typeof(TContract));

        public T Resolve<T>()
            => (T)Resolve(typeof(T), null);

        public T Instantiate<T>()
            => (T)Instantiate(typeof(T));

        public object Instantiate(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            var instance = constructor == null
                ? Activator.CreateInstance(type)
                : constructor.Invoke(constructor.GetParameters().Select(ResolveParameter).ToArray());
            Inject(instance);
            return instance;
        }

        public void Inject(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // Walks from the derived type up to its bases, so a derived class's [Inject] members
            // and methods run before its base's, which is the reverse of Zenject's base-first
            // order.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(flags))
                {
                    var attribute = field.GetCustomAttribute<InjectAttribute>();
                    if (attribute != null)
                        field.SetValue(target, Resolve(field.FieldType, attribute.Id));
                }

                foreach (var property in type.GetProperties(flags))
                {
                    var attribute = property.GetCustomAttribute<InjectAttribute>();
                    if (attribute != null)
                        property.SetValue(target, Resolve(property.PropertyType, attribute.Id));
                }

                foreach (var method in type.GetMethods(flags).Where(m => m.IsDefined(typeof(InjectAttribute))))
                    method.Invoke(target, method.GetParameters().Select(ResolveParameter).ToArray());
            }
        }

        public GameObject InstantiatePrefab(GameObject prefab)
        {
            var wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            var clone = UnityEngine.Object.Instantiate(prefab);
            prefab.SetActive(wasActive);
            if (_parent == null)
                UnityEngine.Object.DontDestroyOnLoad(clone);
            InjectGameObject(clone);
            clone.SetActive(wasActive);
            return clone;
        }

        public void InjectGameObject(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                Inject(behaviour);
        }

        internal void Install(IEnumerable<IInstaller> installers)
        {
            foreach (var installer in installers)
            {
                Inject(installer);
                installer.InstallBindings();
            }
        }

        internal void BindInstance(Type contract, object id, object instance)
            => _bindings.Add(new KeyValuePair<Type, BindInfo>(contract, new BindInfo(contract) { Id = id, Create = _ => instance }));

        internal void ResolveNonLazy()
        {
            foreach (var info in _bindings.Select(binding => binding.Value).Where(info => info.NonLazy).Distinct().ToList())
                info.GetInstance(this);
        }

        internal object GetSingle(Type concrete)
        {
            if (!_singles.TryGetValue(concrete, out var instance))
                _singles[concrete] = instance = Instantiate(concrete);
            return instance;
        }

        private ConcreteIdBinderGeneric<TContract> AddBinding<TContract>(params Type[] contracts)
        {
            var info = new BindInfo(typeof(TContract));
            foreach (var contract in contracts)
                _bindings.Add(new KeyValuePair<Type, BindInfo>(contract, info));
            return new ConcreteIdBinderGeneric<TContract>(info);
        }

        private object ResolveParameter(ParameterInfo parameter)
        {
            var id = parameter.GetCustomAttribute<InjectAttribute>()?.Id;
            if (parameter.HasDefaultValue && !TryResolve(parameter.ParameterType, id, out _))
                return parameter.DefaultValue;
            return Resolve(parameter.ParameterType, id);
        }

        private object Resolve(Type type, object id)
        {
            if (TryResolve(type, id, out var instance))
                return instance;
            throw new InvalidOperationException($"Zenject: unable to resolve {type}{(id == null ? "" : $" with id '{id}'")}");
        }

        private bool TryResolve(Type type, object id, out object instance)
        {
            instance = this;
            if (type == typeof(DiContainer))
                return true;

            for (var container = this; container != null; container = container._parent)
            {
                var matches = container.Matches(type, id);
                if (matches.Count > 1)
                    throw new InvalidOperationException($"Zenject: found multiple matches for {type}");
                if (matches.Count == 1)
                {
                    instance = matches[0].GetInstance(container);
                    return true;
                }
            }

            var element = ElementType(type);
            if (element == null)
                return false;

            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            for (var container = this; container != null; container = container._parent)
            {
                foreach (var info in container.Matches(element, id))
                    list.Add(info.GetInstance(container));
            }
            instance = list;
            return true;
        }

        private List<BindInfo> Matches(Type type, object id)
            => _bindings.Where(binding => binding.Key == type && Equals(binding.Value.Id, id)).Select(binding => binding.Value).ToList();

        private static Type ElementType(Type type)
        {
            if (!type.IsGenericType)
                return null;
            var definition = type.GetGenericTypeDefinition();
            return definition == typeof(IList<>) || definition == typeof(List<>) || definition == typeof(IEnumerable<>)
                ? type.GetGenericArguments()[0]
                : null;
        }
    }
}
