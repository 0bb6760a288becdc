// Harness side of the UnityEngine stand-in (what the Unity player itself does): the frame loop, the main-thread
// queue, scene data for harness-built objects, and the object paths and clicks of the typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float RealtimeFrame = 1f / 60;
        private const float SimulatedFrame = 0.1f;
        private const int MaxDataDepth = 6;
        private const int BlankArrayLength = 2;

        private static readonly MainThreadContext _context = new MainThreadContext();
        private static readonly List<Object> _destroyQueue = new List<Object>();

        public static void Install() => SynchronizationContext.SetSynchronizationContext(_context);

        public static void Tick(float deltaTime)
        {
            if (SynchronizationContext.Current != _context)
            {
                Install();
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            AsyncOperation.StepAll();
            foreach (var behaviour in Lifecycle.PendingStart.ToArray())
            {
                if (behaviour._destroyed)
                {
                    Lifecycle.PendingStart.Remove(behaviour);
                }
                else if (behaviour.isActiveAndEnabled)
                {
                    Lifecycle.PendingStart.Remove(behaviour);
                    behaviour._started = true;
                    Lifecycle.Send(behaviour, "Start");
                }
            }
            // FixedUpdate is sent exactly once per Tick, with the frame's deltaTime, unlike Unity,
            // which runs it zero or more times per frame on its fixed timestep.
            SendToAll("FixedUpdate");
            SendToAll("Update");
            _context.Pump();
            Coroutine.StepAll();
            SendToAll("LateUpdate");
            while (_destroyQueue.Count > 0)
            {
                var batch = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (var obj in batch)
                {
                    Lifecycle.DestroyNow(obj);
                }
            }
        }

        public static void Advance(float seconds)
        {
            for (var elapsed = 0f; elapsed < seconds; elapsed += SimulatedFrame)
            {
                Tick(SimulatedFrame);
            }
        }

        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds >= timeoutSeconds)
                {
                    return false;
                }
                Tick(SimulatedFrame);
                Thread.Sleep(1);
            }
            return true;
        }

        public static void RunRealtime(float seconds) => RunRealtimeUntil(() => false, seconds);

        public static bool RunRealtimeUntil(Func<bool> condition, float timeoutSeconds = float.PositiveInfinity)
        {
            var clock = Stopwatch.StartNew();
            var last = 0.0;
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds >= timeoutSeconds)
                {
                    return false;
                }
                var wait = last + RealtimeFrame - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
                var now = clock.Elapsed.TotalSeconds;
                Tick((float)Math.Max(now - last, 1e-4));
                last = now;
            }
            return true;
        }

        public static void Post(Action action) => _context.Post(_ => action(), null);

        public static void SetFocus(bool hasFocus)
        {
            foreach (var component in Lifecycle.Components.ToArray())
            {
                if (component._enabledState)
                {
                    Lifecycle.Send(component, "OnApplicationFocus", hasFocus);
                    Lifecycle.Send(component, "OnApplicationPause", !hasFocus);
                }
            }
        }

        public static void Reset()
        {
            foreach (var root in SceneManager.Roots.ToArray())
            {
                Lifecycle.DestroyNow(root);
            }
            SceneManager.Reset();
            Lifecycle.Components.Clear();
            Lifecycle.PendingStart.Clear();
            Coroutine.Clear();
            AsyncOperation.Clear();
            _destroyQueue.Clear();
            _context.Clear();
            PlayerPrefs.Reload();
            IronSourceManager.instance.Deliver = true;
            IronSourceEvents.Clear();
            Time.time = 0;
            Time.frameCount = 0;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!_destroyQueue.Contains(obj))
            {
                _destroyQueue.Add(obj);
            }
        }

        private static void SendToAll(string message)
        {
            foreach (var component in Lifecycle.Components.ToArray())
            {
                if (component._started && component._enabledState)
                {
                    Lifecycle.Send(component, message);
                }
            }
        }

        #region Scene data

        public static void FillSceneData(GameObject root) => FillTree(root, 0);

        private static void FillTree(GameObject root, int depth)
        {
            var children = root.transform._children.ToArray();
            foreach (var component in root._components.ToArray())
            {
                FillFields(component, root, false, depth);
            }
            foreach (var child in children)
            {
                FillTree(child.gameObject, depth);
            }
        }

        public static void FillSceneData(ScriptableObject asset) => FillFields(asset, null, true, 0);

        private static void FillFields(object target, GameObject owner, bool isAsset, int depth)
        {
            if (depth > MaxDataDepth)
            {
                return;
            }
            foreach (var field in SerializedFields(target))
            {
                var value = field.GetValue(target);
                var isPrefab = isAsset || owner == null || field.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
                if (value == null)
                {
                    field.SetValue(target, Blank(field.FieldType, field.Name.TrimStart('_'), owner, isPrefab, depth));
                }
                else if (IsDataClass(field.FieldType))
                {
                    FillFields(value, owner, isAsset, depth + 1);
                }
            }
        }

        public static IEnumerable<FieldInfo> SerializedFields(object target)
        {
            for (var type = target.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Cloner.IsSerialized(field))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static bool IsDataClass(Type type) => type.IsClass && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !type.IsArray && !type.IsGenericType;

        private static object Blank(Type type, string name, GameObject owner, bool isPrefab, int depth)
        {
            if (type.IsArray || type.IsGenericType)
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                // Arrays and lists of engine objects get two placeholders each, where Unity
                // deserializes an unassigned collection as empty.
                if (typeof(Object).IsAssignableFrom(elementType) && !typeof(ScriptableObject).IsAssignableFrom(elementType))
                {
                    for (var i = 0; i < BlankArrayLength; i++)
                    {
                        list.Add(Blank(elementType, name + i, owner, isPrefab, depth));
                    }
                }
                if (!type.IsArray)
                {
                    return list;
                }
                var array = Array.CreateInstance(elementType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsAbstract || type.IsInterface || type == typeof(TextAsset) || depth > MaxDataDepth)
            {
                return null;
            }
            // An unassigned GameObject or Component field gets a matching component from the
            // owner's parents or a new placeholder object, where Unity leaves such a reference
            // null.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!isPrefab && type.Assembly != typeof(Object).Assembly && owner.GetComponentInParent(type) is Component existing)
                {
                    return existing;
                }
                return BlankObject(type, name, owner, isPrefab, depth + 1);
            }
            // A null ScriptableObject field gets a new, filled instance, where Unity keeps a
            // missing asset reference null.
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var asset = ScriptableObject.CreateInstance(type);
                FillSceneData(asset);
                return asset;
            }
            if (typeof(Object).IsAssignableFrom(type) || type == typeof(AnimationCurve))
            {
                return Activator.CreateInstance(type, true);
            }
            if (IsDataClass(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                var data = Activator.CreateInstance(type, true);
                FillFields(data, owner, isPrefab && owner == null, depth + 1);
                return data;
            }
            return null;
        }

        private static object BlankObject(Type type, string name, GameObject owner, bool isPrefab, int depth)
        {
            var go = new GameObject(name, false);
            if (!isPrefab)
            {
                go._activeSelf = false;
                go.transform._parent = owner.transform;
                owner.transform._children.Add(go.transform);
            }
            var component = type == typeof(GameObject) ? null : go.GetComponent(type) ?? go.AddComponent(type);
            FillTree(go, depth);
            if (!isPrefab)
            {
                go.SetActive(true);
            }
            return component ?? (object)go;
        }

        #endregion

        #region Paths and clicks

        public static IEnumerable<GameObject> ActiveRoots() => SceneManager.Roots.Where(r => r.activeInHierarchy).ToArray();

        public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + NameOf(go);

        // Same-named siblings (instantiated clones) are told apart by their index: "name", "name[1]", "name[2]"...
        private static string NameOf(GameObject go)
        {
            var parent = go.transform.parent;
            var index = parent == null ? 0 : parent._children.TakeWhile(t => t != go.transform).Count(t => t.gameObject.name == go.name);
            return index == 0 ? go.name : go.name + "[" + index + "]";
        }

        public static GameObject Find(string path)
        {
            var names = path.Trim('/').Split('/');
            foreach (var root in ActiveRoots())
            {
                var found = Find(root, names, 0);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject Find(GameObject go, string[] names, int index)
        {
            if (!go.activeInHierarchy || NameOf(go) != names[index])
            {
                return null;
            }
            if (index == names.Length - 1)
            {
                return go;
            }
            foreach (var child in go.transform._children.ToArray())
            {
                var found = Find(child.gameObject, names, index + 1);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static bool Click(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<IPointerClickHandler>()
                    .Where(h => !(h is Behaviour behaviour) || behaviour.isActiveAndEnabled)
                    .ToArray();
                if (handlers.Length > 0)
                {
                    foreach (var handler in handlers)
                    {
                        try
                        {
                            handler.OnPointerClick(new PointerEventData());
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
