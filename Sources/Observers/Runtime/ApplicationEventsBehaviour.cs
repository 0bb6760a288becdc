/*
 * A Unity component that forwards focus changes as they arrive, and pause as its inverse, to the
 * one FocusChanged event that ApplicationEvents reads.
 */
using System;
using UnityEngine;

namespace Infra.Observers
{
    public class ApplicationEventsBehaviour : MonoBehaviour
    {
        public event Action<bool> FocusChanged;

        private void OnApplicationFocus(bool hasFocus)
        {
            FocusChanged?.Invoke(hasFocus);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            FocusChanged?.Invoke(!pauseStatus);
        }
    }
}
