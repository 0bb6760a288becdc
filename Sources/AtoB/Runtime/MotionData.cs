/*
 * Inspector-tuned parameters for one item's flight. Its methods draw per-item random values, each
 * a base value reduced by a random fraction of itself.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Infra.AtoB
{
    [Serializable]
    public class MotionData
    {
        [Header("DURATION"), Range(0, 20)]
        public float Duration = 3;
        [Range(0, 1)]
        public float RandomizeDuration = 0;
        [Range(0, 1)]
        public float StartDelay = 0;

        [Header("MOVE"), Range(0, 10)]
        public float MaxMotionRadius = 1;
        [Range(0, 1)]
        public float RandomizeMotionRadius = 1;

        [Header("SCALE"), Range(0, 10)]
        public float ScaleStart = 3;
        [Range(0, 3)]
        public float ScaleEnd = 1;

        [Header("ROTATION"), Range(0, 360)]
        public float StartRandomAngle = 360;
        [Range(0, 360)]
        public float StartAngleOffset = 0;

        [Range(0, 1440)]
        public float RotationTargetAngle = 0;
        [Range(0, 1)]
        public float RandomizeRotationTarget = 0;

        public float ProgressRotationOffset = 0.05f;

        [Header("CURVES")]
        public AnimationCurve CurveXOffset = AnimationCurve.Linear(0, 0, 1, 0);
        public AnimationCurve CurveProgressRemap = AnimationCurve.Linear(0, 0, 1, 1);
        public AnimationCurve CurveFallowDirection = AnimationCurve.Linear(0, 1, 1, 1);
        public AnimationCurve CurveRotationRemap = AnimationCurve.Linear(0, 0, 1, 1);

        /// <summary>
        /// Returns a value in [base - base * fraction, base]; a Duration of 3 with
        /// RandomizeDuration 0.5 gives 1.5 to 3 seconds.
        /// </summary>
        public float RandomizedRightOffset() => MaxMotionRadius - UnityEngine.Random.Range(0, MaxMotionRadius * RandomizeMotionRadius);
        public float RandomizedDuration() => Duration - UnityEngine.Random.Range(0, Duration * RandomizeDuration);

        /// <summary>
        /// Uniform in [0, StartRandomAngle] plus StartAngleOffset; AnimationProcess adds the
        /// destination angle to this start angle.
        /// </summary>
        public float RandomizedStartAngle() => UnityEngine.Random.Range(0, StartRandomAngle) + StartAngleOffset;
        public float RandomizedDestinationAngle() => RotationTargetAngle - UnityEngine.Random.Range(0, RotationTargetAngle * RandomizeRotationTarget);
    }
}
