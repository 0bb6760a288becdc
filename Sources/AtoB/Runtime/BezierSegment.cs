/*
 * Cubic Bezier curve whose four control points are PointA.Point, PointA.Tangent, PointB.Tangent
 * and PointB.Point, sampled either for position or for facing direction.
 */
using UnityEngine;

namespace Infra.AtoB
{
    public class BezierSegment
    {
        private BesierPoint _pointA;
        private BesierPoint _pointB;

        public BesierPoint PointA => _pointA;
        public BesierPoint PointB => _pointB;

        public BezierSegment()
        {

        }

        public BezierSegment(BesierPoint pointA, BesierPoint pointB)
        {
            _pointA = pointA;
            _pointB = pointB;
        }

        public BezierSegment(Vector3 pointA, Vector3 tangentA, Vector3 pointB, Vector3 tangentB)
        {
            _pointA = new BesierPoint(pointA, tangentA);
            _pointB = new BesierPoint(pointB, tangentB);
        }

        public Quaternion EvaluateRotation(float progress, float progressOffset)
        {
            // Looks from the point progressOffset ahead back to the point at progress, so with a
            // positive offset the rotation faces against the direction of travel.
            return Quaternion.LookRotation(EvaluatePosition(progress) - EvaluatePosition(progress + progressOffset));
        }

        public Vector3 EvaluatePosition(float progress)
        {
            // De Casteljau evaluation in three rounds of lerps. The lerps are unclamped, so
            // progress outside 0..1 extrapolates past the ends.
            var p0 = Vector3.LerpUnclamped(_pointA.Point, _pointA.Tangent, progress);
            var p1 = Vector3.LerpUnclamped(_pointA.Tangent, _pointB.Tangent, progress);
            var p2 = Vector3.LerpUnclamped(_pointB.Tangent, _pointB.Point, progress);

            var p01 = Vector3.LerpUnclamped(p0, p1, progress);
            var p12 = Vector3.LerpUnclamped(p1, p2, progress);

            return Vector3.LerpUnclamped(p01, p12, progress);
        }
    }

}
