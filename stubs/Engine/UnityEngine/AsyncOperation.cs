// Stand-in for UnityEngine.AsyncOperation: advanced once per frame by PlayerLoop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this has no completed event and no priority.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private static readonly List<AsyncOperation> _pending = new List<AsyncOperation>();

        private readonly Action<AsyncOperation> _step;

        internal AsyncOperation(Action<AsyncOperation> step)
        {
            _step = step;
            _pending.Add(this);
        }

        public bool allowSceneActivation { get; set; } = true;
        public float progress { get; internal set; }
        public bool isDone { get; private set; }

        internal void Complete()
        {
            progress = 1;
            isDone = true;
        }

        internal static void StepAll()
        {
            foreach (var operation in _pending.ToArray())
            {
                operation._step(operation);
            }
            _pending.RemoveAll(o => o.isDone);
        }

        internal static void Clear() => _pending.Clear();
    }
}
