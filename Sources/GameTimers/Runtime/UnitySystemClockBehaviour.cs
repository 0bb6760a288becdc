/*
 * Forwards Unity's per-frame Update to subscribers as an event.
 */
using System;
using UnityEngine;

namespace Infra.GameTimers
{
    public class UnitySystemClockBehaviour : MonoBehaviour
    {
        public event Action Updated;

        private void Update()
        {
            Updated?.Invoke();
        }
    }
}
