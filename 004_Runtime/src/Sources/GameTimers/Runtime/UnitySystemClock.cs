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
            _elapsedSeconds = 0f;
            _lastUpdateSeconds = 0f;

            if (_host == null)
            {
                _host = new GameObject(nameof(UnitySystemClock));
                Object.DontDestroyOnLoad(_host);
                _host.AddComponent<UnitySystemClockBehaviour>().Updated += OnFrameUpdated;
            }
        }

        public void Release()
        {
            OnUpdated = null;

            if (_host != null)
            {
                Object.Destroy(_host);
                _host = null;
            }
        }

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
