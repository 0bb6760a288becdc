/*
 * Turns Unity's focus and pause callbacks into FocusLost and FocusRestore, raised only on an
 * actual change of state. The constructor adds a host object that survives scene loads.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Infra.Observers
{
    public class ApplicationEvents
    {
        private bool _hasFocus = true;

        public event Action FocusLost;
        public event Action FocusRestore;

        public ApplicationEvents()
        {
            var host = new GameObject(nameof(ApplicationEvents));
            Object.DontDestroyOnLoad(host);
            host.AddComponent<ApplicationEventsBehaviour>().FocusChanged += OnFocusChanged;
        }

        private void OnFocusChanged(bool hasFocus)
        {
            // Pause and focus both report, so repeats are dropped here. Because _hasFocus starts
            // true, an early true report raises nothing.
            if (_hasFocus == hasFocus)
            {
                return;
            }

            _hasFocus = hasFocus;

            if (hasFocus)
            {
                FocusRestore?.Invoke();
            }
            else
            {
                FocusLost?.Invoke();
            }
        }
    }
}
