/*
 * Adds an awaitable outcome to a controller. Complete stores a result and stops the controller,
 * and stopping resolves ResultTask. The task holds that result, or a cancelled result when the
 * controller was stopped without completing.
 */
using System.Threading.Tasks;

namespace Infra.Controllers.Core
{
    public abstract class ControllerWithResultBase<TResult> : ControllerBase
    {
        private readonly TaskCompletionSource<OperationResult<TResult>> _resultSource =
            new TaskCompletionSource<OperationResult<TResult>>();

        private bool _isCompleted;
        private TResult _result;

        protected ControllerWithResultBase(ControllerFactory controllerFactory) : base(controllerFactory)
        {
        }

        internal Task<OperationResult<TResult>> ResultTask => _resultSource.Task;

        /// <summary>
        /// Ignored once the controller has stopped, so a late call cannot change an outcome already
        /// delivered.
        /// </summary>
        protected void Complete(TResult result)
        {
            if (IsStopped)
            {
                return;
            }

            _isCompleted = true;
            _result = result;
            Stop();
        }

        /// <summary>
        /// SetResult would throw on a second call; it is reached only once because Stop runs its
        /// hooks only once.
        /// </summary>
        private protected override void OnStopped()
        {
            _resultSource.SetResult(_isCompleted
                ? new OperationResult<TResult>(_result)
                : new OperationResult<TResult>());
        }
    }
}
