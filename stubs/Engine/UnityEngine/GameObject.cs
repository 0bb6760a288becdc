// Stand-in for UnityEngine.GameObject: every game object carries a RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal int _sceneIndex = SceneManager.PrefabIndex;

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool inScene)
        {
            _name = name;
            var rectTransform = new RectTransform { gameObject = this };
            _components.Add(rectTransform);
            transform = rectTransform;
            if (inScene)
            {
                SceneManager.AddRoot(this);
            }
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && !_destroyed
            && (transform.parent == null ? _sceneIndex != SceneManager.PrefabIndex : transform.parent.gameObject.activeInHierarchy);

        internal int RootSceneIndex => transform.parent == null ? _sceneIndex : transform.parent.gameObject.RootSceneIndex;

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            Lifecycle.OnHierarchyActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponentAttribute require in componentType.GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                if (GetComponent(require.RequiredType) == null)
                {
                    AddComponent(require.RequiredType);
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            _components.Add(component);
            Lifecycle.Components.Add(component);
            if (activeInHierarchy)
            {
                Lifecycle.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        /// <summary>
        /// Inactive game objects are searched too; Unity's GetComponentInParent skips them unless
        /// includeInactive is set.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.gameObject.GetComponent(type);
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            result.AddRange(go._components.OfType<T>());
            foreach (var child in go.transform._children)
            {
                Collect(child.gameObject, includeInactive, result);
            }
        }
    }
}
