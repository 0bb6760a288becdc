// Part of the UnityEngine stand-in: the single-threaded SynchronizationContext that PlayerLoop pumps once per frame.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> _queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => _queue.Enqueue((d, state));

        internal void Pump()
        {
            for (var count = _queue.Count; count > 0 && _queue.TryDequeue(out var item); count--)
            {
                try
                {
                    item.Callback(item.State);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal void Clear() => _queue.Clear();
    }
}
