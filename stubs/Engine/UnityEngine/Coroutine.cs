// Stand-in for UnityEngine.Coroutine: a stack of iterators stepped once per frame by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> _running = new List<Coroutine>();

        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private Func<bool> _canResume;
        private bool _isDone;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                coroutine._isDone = true;
                return coroutine;
            }
            _running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var coroutine in _running)
            {
                if (coroutine._owner == (object)owner)
                {
                    coroutine._isDone = true;
                }
            }
        }

        internal static void StepAll()
        {
            foreach (var coroutine in _running.ToArray())
            {
                if (!coroutine._isDone && coroutine._canResume())
                {
                    coroutine.Step();
                }
            }
            _running.RemoveAll(c => c._isDone);
        }

        internal static void Clear() => _running.Clear();

        private void Step()
        {
            while (!_isDone)
            {
                var top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _isDone = true;
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    _isDone = _isDone || _stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    case Coroutine other:
                        _canResume = () => other._isDone;
                        return;
                    case WaitForSeconds wait:
                        var until = Time.time + wait.Seconds;
                        _canResume = () => Time.time >= until;
                        return;
                    case AsyncOperation operation:
                        _canResume = () => operation.isDone;
                        return;
                    // WaitForEndOfFrame lands here too and resumes on a later frame; Unity resumes
                    // it at the end of the current frame.
                    default:
                        var frame = Time.frameCount;
                        _canResume = () => Time.frameCount > frame;
                        return;
                }
            }
        }
    }
}
