/*
 * Pans and zooms a content transform while keeping it inside a circle of radius _maxDistance
 * around the position it had at init. Pan moves it by a drag delta. SmoothlyEndDrag glides it on
 * after release using the injected EndDragEventConfig. Entering game mode stops any glide,
 * recentres the content and applies a fixed zoom.
 */
using System.Collections;
using Game.Scripts.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class Panner : MonoSingleton<Panner>, IPanner
    {
        [Inject] private EndDragEventConfig _endDragEventConfig;

        [SerializeField] private Transform _content;
        [SerializeField] private float _maxDistance = 1500f;
        [SerializeField] private float _gameModeZoom = 1.2f;

        private Vector3 _startPosition;

        /// <summary>
        /// Uses &gt;= so it reports true when MoveTo has clamped the content onto the boundary.
        /// </summary>
        public bool IsOverflowMaxDistance => Offset.magnitude >= _maxDistance;

        private Vector3 Offset => _content.localPosition - _startPosition;

        public void StopDragCoroutine()
        {
            StopAllCoroutines();
        }

        public void Pan(Vector2 delta)
        {
            MoveTo(_content.localPosition + (Vector3)delta);
        }

        public void SmoothlyEndDrag(PointerEventData eventData)
        {
            // Stopping first ensures only one glide coroutine moves the content at a time.
            StopAllCoroutines();
            StartCoroutine(EndDrag(eventData.delta));
        }

        public void EnteredGameMode()
        {
            StopAllCoroutines();
            ResetPosition();
            _content.localScale = Vector3.one * _gameModeZoom;
        }

        public void ResetPosition()
        {
            _content.localPosition = _startPosition;
        }

        public void ResetZoom()
        {
            _content.localScale = Vector3.one;
        }

        protected override void InternalInit()
        {
            _startPosition = _content.localPosition;
        }

        protected override void InternalOnDestroy()
        {
        }

        private void MoveTo(Vector3 position)
        {
            var offset = position - _startPosition;
            // Clamps to the circle: with start (0,0,0), max 1500 and position (3000,0,0), the
            // content lands at (1500,0,0).
            _content.localPosition = offset.magnitude > _maxDistance ? _startPosition + offset.normalized * _maxDistance : position;
        }

        private IEnumerator EndDrag(Vector2 delta)
        {
            // The target is fixed once; each frame moves a Time.deltaTime * Speed fraction of the
            // remaining way and stops after Duration seconds even if the target is not reached.
            var target = _content.localPosition + (Vector3)delta * _endDragEventConfig.OffsetMultiplier;
            for (var time = 0f; time < _endDragEventConfig.Duration; time += Time.deltaTime)
            {
                MoveTo(Vector3.Lerp(_content.localPosition, target, Time.deltaTime * _endDragEventConfig.Speed));
                yield return null;
            }
        }
    }
}
