// Stand-in for UnityEngine.Events.UnityEvent<T0>.
using System;
using System.Linq;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);

        /// <summary>
        /// Unlike in Unity, persistent Inspector-set listeners are never invoked.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _listeners.ToList())
            {
                call(arg0);
            }
        }
    }
}
