/*
 * Runs the startup loading sequence: it awaits the user-data controller, then the scene
 * controller, and completes with a LoadResult only if no stop was requested after either step.
 */
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.Load
{
    public class LoadController : ControllerWithResultBase<LoadResult>
    {
        public LoadController(ControllerFactory controllerFactory) : base(controllerFactory)
        {
        }

        protected override async void OnStart()
        {
            await CreateAndAddController<LoadUserDataController>();
            // A stop during either await leaves the load uncompleted.
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            await CreateAndAddController<LoadSceneController, LoadResult>();
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            Complete(new LoadResult(this));
        }
    }
}
