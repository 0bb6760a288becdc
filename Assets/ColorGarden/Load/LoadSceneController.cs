using Infra.Controllers.Core;
using Infra.GameTimers;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ColorGarden.Load
{
    public class LoadSceneController : ControllerWithResultBase<LoadResult>
    {
        private UnitySystemClock _timer;
        private AsyncOperation _async;

        public LoadSceneController(ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _timer = new UnitySystemClock(30);
        }

        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();
            _timer.OnUpdated += OnTimerUpdate;
        }
        protected override void RemoveEventHandlers()
        {
            base.RemoveEventHandlers();
            _timer.OnUpdated -= OnTimerUpdate;
        }

        protected override void OnStart()
        {
            // Scene loading runs only when started from build index 1; from any other scene the
            // controller completes at once.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                _timer.StartStopWatch();
                // Scene 2 loads additively with activation held back; the timer callback releases
                // activation once loading reaches its ready state.
                _async = SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive);
                _async.allowSceneActivation = false;
            }
            else
            {
                Complete(new LoadResult(this));
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            _timer.Release();
            _async = null;
        }

        private void OnTimerUpdate(TimeSpan timeSpent)
        {
            // Null when the active scene was not index 1, or after OnStop.
            if (_async == null)
            {
                return;
            }

            // "When allowSceneActivation is false, the progress can be a maximum of 0.9.
            // In other words, allowSceneActivation false has two progress steps: 0.9 and 1.0."
            // https://docs.unity3d.com/2022.3/Documentation/ScriptReference/AsyncOperation-progress.html
            // When this value stops changing at 0.9 AND allowSceneActivation == false, that's Unity telling you the scene is ready and you need to allow it to activate.
            if (Mathf.Approximately(_async.progress, 0.9f) && !_async.allowSceneActivation)
            {
                _async.allowSceneActivation = true;
            }

            if (_async.isDone)
            {
                Complete(timeSpent);
            }
        }

        private void Complete(TimeSpan timeSpent)
        {
            Logger.Debug($"Loading takes {timeSpent.TotalMilliseconds} ms");
            // Unsubscribed before completing so that a later timer tick cannot run this path a
            // second time.
            _timer.OnUpdated -= OnTimerUpdate;
            // Scene 1 is unloaded only after scene 2 has fully loaded and activated.
            SceneManager.UnloadSceneAsync(1);
            Complete(new LoadResult(this));
        }
    }
}
