/*
 * Reports elapsed play time at a fixed period, driven by a persistent GameObject's per-frame
 * Update. StartStopWatch creates the host and subscribes, and each frame adds Time.deltaTime.
 * OnUpdated fires with the total elapsed time once a full period has passed since the last firing,
 * and Release destroys the host.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Infra.GameTimers
{
    public class UnitySystemClock
    {
        private readonly float _updatePeriodSeconds;

        private GameObject _host;
        private float _elapsedSeconds;
        private float _lastUpdateSeconds;

        public event Action<TimeSpan> OnUpdated;

        public UnitySystemClock(int updatePeriodMilliseconds)
        {
            _updatePeriodSeconds = updatePeriodMilliseconds / 1000f;
        }

        public void StartStopWatch()
        {
            _host = new GameObject(nameof(UnitySystemClock));
            // Keeps the clock running across scene loads.
            Object.DontDestroyOnLoad(_host);
            _host.AddComponent<UnitySystemClockBehaviour>().Updated += OnFrameUpdated;
        }

        public void Release()
        {
            if (_host != null)
            {
                Object.Destroy(_host);
            }
        }

        /// <summary>
        /// With a 1000 ms period and 0.4 s frames, the ticks at 0.4 s and 0.8 s are skipped, 1.2 s
        /// fires with 1.2 s, and the next firing comes at 2.4 s; the value passed is total elapsed
        /// time, not the gap.
        /// </summary>
        private void OnFrameUpdated()
        {
            _elapsedSeconds += Time.deltaTime;
            if (_elapsedSeconds - _lastUpdateSeconds < _updatePeriodSeconds)
            {
                return;
            }

            _lastUpdateSeconds = _elapsedSeconds;
            OnUpdated?.Invoke(TimeSpan.FromSeconds(_elapsedSeconds));
        }
    }
}
