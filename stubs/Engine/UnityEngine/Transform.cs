// Stand-in for UnityEngine.Transform: hierarchy and plain positions (world = parent position + local).
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _rotation = Quaternion.identity;
        [SerializeField] private Vector3 _localEulerAngles;
        [SerializeField] private Vector3 _localScale = Vector3.one;

        public Transform parent => _parent;

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _localPosition;
            set => _localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation
        {
            get => _rotation;
            set => _rotation = value;
        }

        /// <summary>
        /// Kept apart from rotation, so setting one leaves the other unchanged, unlike Unity, where
        /// they are linked.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get => _localEulerAngles;
            set => _localEulerAngles = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        /// <summary>
        /// Always world +z, whatever the rotation, unlike Unity.
        /// </summary>
        public Vector3 forward => Vector3.forward;
        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent, whereas Unity's
        /// SetParent keeps the world position.
        /// </summary>
        public void SetParent(Transform parent)
        {
            if (_parent == parent)
            {
                return;
            }
            var go = gameObject;
            var wasActive = go.activeInHierarchy;
            var sceneIndex = go.RootSceneIndex;
            if (_parent == null)
            {
                SceneManager.RemoveRoot(go);
            }
            else
            {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if (parent == null)
            {
                SceneManager.AddRoot(go, sceneIndex);
            }
            else
            {
                parent._children.Add(this);
            }
            Lifecycle.OnHierarchyActiveChanged(go, wasActive);
        }
    }
}
