// Stand-in for UnityEngine.Events.UnityEventBase: an ordered listener list.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private protected readonly List<Delegate> _listeners = new List<Delegate>();
    }
}
