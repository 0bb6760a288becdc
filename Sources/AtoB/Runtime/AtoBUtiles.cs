/*
 * Builds BezierSegment endpoints from scene transforms and turns points that sit on a UI canvas
 * into world positions in front of the main camera. CalculateSegment prepares both endpoints with
 * the same camera and distance. The conversion picks its math from the canvas render mode.
 */
using UnityEngine;

namespace Infra.AtoB
{
    public static class AtoBUtiles
    {
        public static BezierSegment CalculateSegment(BesierPointInput inputPointA, BesierPointInput inputPointB, Camera mainCamera = null, float distance = 0)
        {
            var pointA = PreparePoint(inputPointA, mainCamera, distance);
            var pointB = PreparePoint(inputPointB, mainCamera, distance);

            return new BezierSegment(pointA, pointB);
        }

        private static BesierPoint PreparePoint(BesierPointInput inputPoint, Camera mainCamera = null, float distance = 0)
        {
            var pos = inputPoint.Point.position;
            // The default tangent is one unit above the point. A point on a canvas keeps this
            // default when no camera is given, and it never uses its Tangent transform.
            var tangent = pos + Vector3.up;

            if (inputPoint.Canvas != null)
            {
                if(mainCamera != null)
                {
                    pos = UiSpaceToMainCameraSpace(mainCamera, pos, inputPoint.Canvas, distance);
                    // The tangent points along the camera's forward axis, away from the viewer.
                    tangent = pos + mainCamera.transform.forward;
                }
            }
            else if (inputPoint.Tangent != null)
            {
                tangent = inputPoint.Tangent.position;
            }

            return new BesierPoint(pos, tangent);
        }                

        public static Vector3 UiSpaceToMainCameraSpace(Camera mainCamera, Vector3 point, Canvas canvas, float distanceFromCamera = 5)
        { 
            switch (canvas.renderMode)
            {
                // Overlay canvas positions are already screen pixels, so they are unprojected
                // directly. Camera canvases are first projected through the canvas camera, and
                // other modes return the point unchanged.
                case RenderMode.ScreenSpaceOverlay:
                    return GetTargetPointUiOverlay(mainCamera, point, distanceFromCamera);
                case RenderMode.ScreenSpaceCamera:
                    return GetTargetPointUiCameraSpace(mainCamera, point, canvas.worldCamera, distanceFromCamera);
                default:
                    return point;
            }
        }

        public static Vector3 GetTargetPointUiOverlay(Camera mainCamera, Vector3 point, float distanceFromCamera)
        {
            // The Z of the screen point is the distance in front of the main camera at which the
            // world point is placed.
            return mainCamera.ScreenToWorldPoint(new Vector3(point.x, point.y, distanceFromCamera));
        }

        public static Vector3 GetTargetPointUiCameraSpace(Camera mainCamera, Vector3 point, Camera uiCamera, float distanceFromCamera)
        {
            Vector3 screenPos = uiCamera.WorldToScreenPoint(point);
            return mainCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, distanceFromCamera));
        }
    
    }

    [System.Serializable]
    public class BesierPoint
    {
        public Vector3 Point;
        public Vector3 Tangent;

        public BesierPoint()
        {

        }
        public BesierPoint(Vector3 point, Vector3 tangent)
        {
            Point = point;
            Tangent = tangent;
        }

        public BesierPoint(BesierPointInput point)
        {
            Point = point.Point.position;
            // Needs a Tangent transform, unlike PreparePoint, which falls back to a default.
            Tangent = point.Tangent.position;
        }
    }

    [System.Serializable]
    public class BesierPointInput
    {
        public Transform Point;
        public Transform Tangent;
        public Canvas Canvas;
    }
}
