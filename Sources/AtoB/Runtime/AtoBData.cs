/*
 * Plain argument objects passed to AtoBController through SetArg, each describing one animation
 * run.
 */
using System;
using UnityEngine;

namespace Infra.AtoB
{
    public class AtoBDataBase
    {
        public int count;
        public GameObject movingObject;
        public Transform from;
        public Transform to;
        public Transform parent;
        public MotionData motionData;
        public bool reverse;
        public Action onCompleteAllItems;
        public Action onCompleteItem;
    }
    public class AtoBDataExtended : AtoBDataBase
    {
        /// <summary>
        /// The controller uses this segment as the path and ignores from and to.
        /// </summary>
        public BezierSegment segment;
    }
}
