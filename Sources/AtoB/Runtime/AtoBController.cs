/*
 * Controller that runs one A-to-B animation per start. OnStart reads the argument stored by
 * SetArg, builds a BezierSegment, spawns the requested number of items and hands them to
 * AnimationUtils on a context GameObject that owns all coroutines. Every created item is tracked
 * in _allItems so StopAtoB can destroy leftovers. When all items finish, StopAnimation fires the
 * caller's completion callback, tears everything down and completes the controller with a
 * ControllerResultBase.
 */
using System;
using System.Collections.Generic;
using Infra.Controllers;
using Infra.Controllers.Core;
using Infra.Utils;
using UnityEngine;

namespace Infra.AtoB
{
    public class AtoBController : ControllerWithResultBase<ControllerResultBase>
    {
        Action OnCompleted;

        private MonoBehaviour _context;
        private object _atobData;
        private AtoBConfiguration _configuration;
        private MotionData _defaultMotion = new MotionData();
        private List<AtoBItem> _allItems = new List<AtoBItem>();

        public AtoBController(AtoBConfiguration configuration, ControllerFactory controllerFactory)
            : base(controllerFactory)
        {
            _configuration = configuration;
        }

        protected override void OnStart()
        {
            // This GameObject hosts every coroutine of the run, so StopAtoB can stop them all with
            // one call and then destroy it.
            GameObject contextGameObject = new GameObject(ControllerName + "ContextGameObject");
            _context = contextGameObject.AddComponent<ContextBehavior>();

            // AtoBDataExtended derives from AtoBDataBase, so both casts succeed for extended data;
            // testing dataEx first makes the segment overload win.
            AtoBDataExtended dataEx = _atobData as AtoBDataExtended;
            AtoBDataBase dataBase = _atobData as AtoBDataBase;
            if (dataBase == null && dataEx == null)
            {
                // An argument of any other type, or null, ends the controller at once.
                StopAnimation();
                return;
            }
            if (dataEx != null)
            {
                OnCompleted = dataEx.onCompleteAllItems;
                StartAtoB(dataEx);
                return;
            }
            else
            {
                OnCompleted = dataBase.onCompleteAllItems;
            }
            StartAtoB(dataBase);
        }


        protected override void OnStop()
        {
            StopAnimation();
        }

        protected override void SetArg(object arg)
        {
            _atobData = arg;
        }

        /// <summary>
        /// OnCompleted is cleared after its call, so a second StopAnimation does not fire the
        /// caller's callback again.
        /// </summary>
        protected void StopAnimation()
        {
            OnCompleted?.Invoke();
            OnCompleted = null;
            StopAtoB();

            Complete(new ControllerResultBase(this));
        }

        protected void StartAtoB(int count, GameObject movingObject, BezierSegment segment, Transform parent, MotionData motionData = null, bool reverse = false, Action onCompleteItem = null)
        {
            List<AtoBItem> items = GetItems(count, movingObject, segment.PointA.Point, parent);

            AnimateItems(items, segment, motionData, reverse, onCompleteItem);
        }
        protected virtual void StartAtoB(int count, GameObject movingObject, Transform from, Transform to, Transform parent, MotionData motionData = null, bool reverse = false, Action onCompleteItem = null)
        {
            // Both inner control points sit on the destination, so the curve is a straight line
            // covered at fraction 1 - (1 - t)^3. At t = 0.5 an item is already 87.5% of the way
            // there: fast at the start and slowing near the end.
            var point1 = new BesierPoint();
            point1.Point = from.position;
            point1.Tangent = to.position;

            var point2 = new BesierPoint();
            point2.Point = to.position;
            point2.Tangent = to.position;

            var segment = new BezierSegment(point1, point2);

            List<AtoBItem> items = GetItems(count, movingObject, segment.PointA.Point, parent);

            AnimateItems(items, segment, motionData, reverse, onCompleteItem);
        }

        protected void StartAtoB(AtoBDataBase bData)
        {
            StartAtoB(bData.count, bData.movingObject, bData.from, bData.to, bData.parent, bData.motionData, bData.reverse, bData.onCompleteItem);
        }
        protected void StartAtoB(AtoBDataExtended exData)
        {
            StartAtoB(exData.count, exData.movingObject, exData.segment, exData.parent, exData.motionData, exData.reverse, exData.onCompleteItem);
        }

        protected void StopAtoB()
        {
            // Coroutines stop first so none touches an item after it is destroyed. The list is
            // copied because ReleaseItem removes from _allItems during the loop.
            _context.StopAllCoroutines();
            var items = _allItems.ToArray();
            foreach (var item in items)
            {
                // Skips entries that Unity already reports as destroyed.
                if (item != null)
                {
                    ReleaseItem(item);
                }
            }
            _defaultMotion = null;
            GameObject.Destroy(_context.gameObject);

            _atobData = null;
            _allItems.Clear();
        }

        protected virtual AtoBItem CreateItem(AtoBItem itemBodyPrefab, Vector3 startPosition, GameObject movingObject, Transform parent = null)
        {
            var go = GameObject.Instantiate(itemBodyPrefab.gameObject, startPosition, Quaternion.identity, parent);
            // Sets the root's local scale to one after parenting; MotionData scaling is applied to
            // BodyHolder, not to this root.
            go.transform.localScale = Vector3.one;

            var item = go.GetComponent<AtoBItem>();

            if (item != null)
            {
                item.InitBody(movingObject);
            }

            return item;
        }
        protected virtual void ReleaseItem(AtoBItem item)
        {
            _allItems.Remove(item);
            GameObject.Destroy(item.gameObject);
        }

        private List<AtoBItem> GetItems(int count, GameObject movingObject, Vector3 pos, Transform parent = null)
        {
            var items = new List<AtoBItem>();
            for (int i = 0; i < count; i++)
            {
                var item = CreateItem(_configuration.Settings.MovingObjectContainer, pos, movingObject, parent);
                // Items stay hidden until AnimationProcess activates each one at its own start
                // time; a count of zero or less yields an empty list.
                item.gameObject.SetActive(false);
                items.Add(item);
            }
            return items;
        }

        private void AnimateItems(List<AtoBItem> items, BezierSegment segment, MotionData motion = null, bool reverse = false, Action onCompleteItem = null)
        {
            _allItems.AddRange(items);
            // A null motion falls back to _defaultMotion. ReleaseItem destroys each item as it
            // lands, and StopAnimation runs once all have landed.
            _context.StartCoroutine(AnimationUtils.StartAnimationProcesses(items, segment, motion == null ? _defaultMotion : motion, _context, ReleaseItem, reverse, onCompleteItem, StopAnimation));
        }
    }
}
