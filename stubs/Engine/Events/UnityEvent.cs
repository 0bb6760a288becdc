// Stand-in for UnityEngine.Events.UnityEvent.
using System;
using System.Linq;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => _listeners.Add(call);
        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        /// <summary>
        /// Unlike in Unity, persistent Inspector-set listeners are never invoked.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToList())
            {
                call();
            }
        }
    }
}
