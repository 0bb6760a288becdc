// Stand-in for UnityEngine.Component.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _enabledState;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }
}
