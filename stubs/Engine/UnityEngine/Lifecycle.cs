// Part of the UnityEngine stand-in: component messages (found by reflection) and activation, enabling and destruction.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> _methods = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();

        private static MethodInfo FindMessage(Type type, string message, int arity)
        {
            return _methods.GetOrAdd((type, message, arity), key =>
            {
                for (var t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == key.Item2 && method.GetParameters().Length == key.Item3 && !method.IsGenericMethodDefinition)
                        {
                            return method;
                        }
                    }
                }
                return null;
            });
        }

        internal static void Send(Component component, string message) => Send(component, message, 0, null);

        internal static void Send(Component component, string message, object argument) => Send(component, message, 1, argument);

        private static void Send(Component component, string message, int arity, object argument)
        {
            if (!(component is MonoBehaviour behaviour))
            {
                return;
            }
            var method = FindMessage(component.GetType(), message, arity);
            if (method == null)
            {
                return;
            }
            try
            {
                var parameters = arity == 0 ? null : new[] { argument };
                if (method.Invoke(component, parameters) is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(Component component)
        {
            if (component._destroyed)
            {
                return;
            }
            if (!component._awoken)
            {
                component._awoken = true;
                Send(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.enabled && !component._enabledState && component.gameObject.activeInHierarchy)
            {
                component._enabledState = true;
                Send(component, "OnEnable");
                if (component is MonoBehaviour mono && !mono._started && !PendingStart.Contains(mono))
                {
                    PendingStart.Add(mono);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            if (!behaviour._awoken || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (behaviour.enabled)
            {
                Wake(behaviour);
            }
            else
            {
                Disable(behaviour);
            }
        }

        private static void Disable(Component component)
        {
            if (component._enabledState)
            {
                component._enabledState = false;
                Send(component, "OnDisable");
            }
            if (component is MonoBehaviour mono)
            {
                // Runs on every disable, so turning off only the behaviour stops its coroutines;
                // Unity stops them only when the game object is deactivated or destroyed.
                Coroutine.StopAll(mono);
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool wasActive)
        {
            var isActive = go.activeInHierarchy;
            if (isActive && !wasActive)
            {
                Activate(go);
            }
            else if (!isActive && wasActive)
            {
                Deactivate(go);
            }
        }

        private static void Activate(GameObject go)
        {
            foreach (var component in go._components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Wake(component);
            }
            foreach (var child in go.transform._children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var component in go._components.ToArray())
            {
                Disable(component);
            }
            foreach (var child in go.transform._children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform._children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var component in go._components.ToArray())
                {
                    DestroyComponent(component);
                }
                go._destroyed = true;
                if (go.transform._parent != null)
                {
                    go.transform._parent._children.Remove(go.transform);
                }
                else
                {
                    SceneManagement.SceneManager.RemoveRoot(go);
                }
            }
            else if (obj is Component component)
            {
                // A Transform is destroyed like any other component here; Unity refuses to destroy
                // a game object's Transform and logs an error.
                DestroyComponent(component);
                component.gameObject._components.Remove(component);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            if (component._destroyed)
            {
                return;
            }
            Disable(component);
            if (component._awoken)
            {
                Send(component, "OnDestroy");
            }
            component._destroyed = true;
            Components.Remove(component);
        }
    }
}
