// Stand-in for UnityEngine.AnimationCurve: piecewise-linear through its keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private float[] _times;
        [SerializeField] private float[] _values;

        /// <summary>
        /// Unity's parameterless curve has no keys and evaluates to 0; this one runs linearly from
        /// (0, 0) to (1, 1).
        /// </summary>
        public AnimationCurve()
        {
            _times = new float[] { 0, 1 };
            _values = new float[] { 0, 1 };
        }

        private AnimationCurve(float[] times, float[] values)
        {
            _times = times;
            _values = values;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new[] { timeStart, timeEnd }, new[] { valueStart, valueEnd });

        public float Evaluate(float time)
        {
            if (time <= _times[0])
            {
                return _values[0];
            }
            for (var i = 1; i < _times.Length; i++)
            {
                if (time <= _times[i])
                {
                    var t = (time - _times[i - 1]) / (_times[i] - _times[i - 1]);
                    return _values[i - 1] + (_values[i] - _values[i - 1]) * t;
                }
            }
            return _values[_values.Length - 1];
        }
    }
}
