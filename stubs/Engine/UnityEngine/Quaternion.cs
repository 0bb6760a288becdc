// Stand-in for UnityEngine.Quaternion.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n > 1e-6f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : identity;
        }

        /// <summary>
        /// Turns +z onto forward by the shortest arc and takes no up vector, so the roll can differ
        /// from Unity, which keeps the result's up near world up.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            var dot = f.z;
            if (dot < -0.99999f)
            {
                return new Quaternion(0, 1, 0, 0);
            }
            var axis = new Vector3(-f.y, f.x, 0);
            var w = 1 + dot;
            var n = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + w * w);
            return new Quaternion(axis.x / n, axis.y / n, 0, w / n);
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1}, {w:F1})";
    }
}
