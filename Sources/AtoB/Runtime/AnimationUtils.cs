/*
 * Coroutine helpers that fly a batch of AtoBItem objects along a BezierSegment.
 * StartAnimationProcesses launches one AnimationProcess per item, spacing the launches by
 * MotionData.StartDelay, and waits until all of them have finished before it calls the
 * all-complete callback. Each AnimationProcess draws its random offsets once and then runs
 * EvalueteValue, which reports normalized progress every frame. The MotionData curves remap that
 * progress to place, turn and scale the item. A shared List<bool> works only as a countdown of
 * running items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Infra.AtoB
{
    public static class AnimationUtils
    {
        const int DEBUG_DRAW_BEZIER_STEPS = 20;

        /// <summary>
        /// Reports time / duration once per frame, starting at 0, and after the loop always reports
        /// exactly 1. With a duration of 1 and frames of 0.4 s the calls are 0, 0.4, 0.8, then 1. A
        /// duration of zero or less skips the loop and reports only 1.
        /// </summary>
        public static IEnumerator EvalueteValue(float duration, System.Action<float> onProgress, System.Action onComplete = null)
        {
            var time = 0f;
            while (time < duration)
            {
                onProgress(time / duration);
                time += Time.deltaTime;
                yield return null;
            }
            onProgress(1);
        }

        public static IEnumerator StartAnimationProcesses(List<AtoBItem> items, BezierSegment segment, MotionData motionData, MonoBehaviour mono, System.Action<AtoBItem> onReleaseItem, bool reverse = false, System.Action onCompleteItem = null, System.Action onCompleteAllItems = null)
        {
            // One entry per item. Its values are never read, only its count, which falls as each
            // AnimationProcess removes an entry.
            var coroutinsHolder = new List<bool>();
            for (int i = 0; i < items.Count; i++)
            {
                coroutinsHolder.Add(false);
            }

            foreach (var item in items)
            {
                mono.StartCoroutine(AnimationProcess(item, segment, motionData, mono, coroutinsHolder, onReleaseItem, onCompleteItem, reverse));

                if (motionData.StartDelay > 0)
                {
                    yield return new WaitForSeconds(motionData.StartDelay);
                }
            }

            // Waits until every started process has removed its entry; an empty item list passes
            // straight through.
            while (coroutinsHolder.Count > 0)
            {
                yield return null;
            }

            onCompleteAllItems?.Invoke();
            yield return null;
        }
        public static IEnumerator AnimationProcess(AtoBItem item, BezierSegment segment, MotionData motionData, MonoBehaviour mono, List<bool> coroutinsHolder, System.Action<AtoBItem> onReleaseItem, System.Action onComplete = null, bool reverse = false)
        {
            if (item == null)
            {
                yield break;
            }

            item.gameObject.SetActive(true);

            // These random values are drawn once, so they stay fixed for the item's whole flight,
            // while each item in a batch gets its own.
            var randomizedXOffset = motionData.RandomizedRightOffset();
            var duration = motionData.RandomizedDuration();

            var randomizedStartAngle = Vector3.forward * motionData.RandomizedStartAngle();
            var randomizedDestinationAngle = randomizedStartAngle + Vector3.forward * motionData.RandomizedDestinationAngle();
            var scaleStart = Vector3.one * motionData.ScaleStart;
            var scaleEnd = Vector3.one * motionData.ScaleEnd;

            var startRotation = segment.EvaluateRotation(0, 0);

            yield return mono.StartCoroutine
            (
                EvalueteValue
                (
                    duration: duration,
                    onProgress: (progress) =>
                    {
                        // Reverse runs the same curves from progress 1 down to 0.
                        if (reverse)
                        {
                            progress = 1 - progress;
                        }

                        var rotationProgress = motionData.CurveRotationRemap.Evaluate(progress);
                        var xOffsetProgress = motionData.CurveXOffset.Evaluate(progress);
                        var bezierProgress = motionData.CurveProgressRemap.Evaluate(progress);

                        // RotationOffset spins about local Z, BodyHolder is pushed along local
                        // right and scaled, and the root follows the curve. The root's rotation
                        // blends from the start rotation toward the path direction by
                        // CurveFallowDirection.
                        item.RotationOffset.localEulerAngles = Vector3.Lerp(randomizedStartAngle, randomizedDestinationAngle, rotationProgress);

                        item.BodyHolder.localPosition = Vector3.right * randomizedXOffset * xOffsetProgress;
                        item.BodyHolder.localScale = Vector3.Lerp(scaleStart, scaleEnd, bezierProgress);

                        item.transform.position = segment.EvaluatePosition(bezierProgress);
                        item.transform.rotation = Quaternion.Lerp(startRotation, segment.EvaluateRotation(bezierProgress, motionData.ProgressRotationOffset), motionData.CurveFallowDirection.Evaluate(bezierProgress));

                        if (Application.isEditor)
                        {
                            DebugDrawBezier(segment, DEBUG_DRAW_BEZIER_STEPS);
                            Debug.Log("item.BodyHolder.localPosition" + item.BodyHolder.localPosition);
                            Debug.Log("item.BodyHolder.localScale" + item.BodyHolder.localScale);
                            Debug.Log("item.RotationOffset.localEulerAngles" + item.RotationOffset.localEulerAngles);
                            Debug.Log("item.transform.position" + item.transform.position);
                            Debug.Log("item.transform.rotation" + item.transform.rotation);
                        }
                    },
                    onComplete: null
                )
            );

            // Removes one entry whichever item finished, since the list serves only as a counter.
            coroutinsHolder.RemoveAt(0);

            onReleaseItem?.Invoke(item);
            onComplete?.Invoke();
        }

        /// <summary>
        /// Draws both tangent handles in green and the curve as straight blue segments sampled at i
        /// / steps.
        /// </summary>
        static void DebugDrawBezier(BezierSegment segment, int steps)
        {
            Debug.DrawLine(segment.PointA.Point, segment.PointA.Tangent, Color.green);
            Debug.DrawLine(segment.PointB.Point, segment.PointB.Tangent, Color.green);

            var oldPoint = segment.PointA.Point;

            for (int i = 1; i <= steps; i++)
            {
                var newPoint = segment.EvaluatePosition((float)i / steps);
                Debug.DrawLine(oldPoint, newPoint, Color.blue);
                oldPoint = newPoint;
            }
        }
    }
}
