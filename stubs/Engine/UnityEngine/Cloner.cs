// Part of the UnityEngine stand-in: Instantiate copies serialized fields, remapping references into the original's own hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static T Instantiate<T>(T original, Transform parent, (Vector3 Position, Quaternion Rotation)? pose) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject)
            {
                // The copy keeps the original's name here; Unity appends (Clone).
                return (T)CloneValue(original, map, true);
            }
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = CreateShell(source, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component component)
                {
                    CopyFields(component, pair.Value, map, typeof(Component));
                }
            }
            clone._name = source._name + "(Clone)";
            if (parent == null)
            {
                SceneManager.AddRoot(clone);
            }
            else
            {
                clone.transform._parent = parent;
                parent._children.Add(clone.transform);
            }
            if (pose.HasValue)
            {
                clone.transform.position = pose.Value.Position;
                clone.transform.rotation = pose.Value.Rotation;
            }
            Lifecycle.OnHierarchyActiveChanged(clone, false);
            return (T)map[original];
        }

        private static GameObject CreateShell(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source._name, false) { _activeSelf = source._activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var component in source._components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = go;
                go._components.Add(copy);
                Lifecycle.Components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform._children)
            {
                var childClone = CreateShell(child.gameObject, map);
                childClone.transform._parent = go.transform;
                go.transform._children.Add(childClone.transform);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo field) =>
            !field.IsStatic && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))
            && (field.IsPublic || field.IsDefined(typeof(SerializeFieldAttribute)))
            && IsSerializableType(field.FieldType);

        private static bool IsSerializableType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type)
                || (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type));
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map, Type stopAt)
        {
            for (var type = source.GetType(); type != null && type != stopAt && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field))
                    {
                        field.SetValue(target, CloneValue(field.GetValue(source), map, false));
                    }
                }
            }
        }

        private static object CloneValue(object value, Dictionary<object, object> map, bool cloneAsset)
        {
            switch (value)
            {
                // Null stays null; for a field of a [Serializable] class, Unity gives the clone a
                // new default instance.
                case null:
                    return null;
                case string _:
                case ValueType _:
                    return value;
                case UnityEventBase _:
                    // Each UnityEvent becomes a new empty event; Unity copies the event's
                    // serialized persistent calls.
                    return Activator.CreateInstance(value.GetType(), true);
            }
            if (map.TryGetValue(value, out var mapped))
            {
                return mapped;
            }
            if (value is Object && !cloneAsset)
            {
                return value;
            }
            var type = value.GetType();
            if (value is Array array)
            {
                var arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CloneValue(array.GetValue(i), map, false), i);
                }
                return arrayCopy;
            }
            if (value is IList list)
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                {
                    listCopy.Add(CloneValue(item, map, false));
                }
                return listCopy;
            }
            var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            // Mapping the copy makes two fields that share one plain object share one copy;
            // Unity's serializer gives each field its own.
            map[value] = copy;
            CopyFields(value, copy, map, typeof(Object));
            if (value is Object original)
            {
                ((Object)copy)._name = original._name;
            }
            return copy;
        }
    }
}
