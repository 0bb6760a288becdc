/*
 * Initializes each injected service in turn, passing the controller's stop token to each. It then
 * completes with a plain ControllerResultBase that carries no data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Infra.Controllers.Core;
using Infra.Core;

namespace ColorGarden.Initialization
{
    public class InitializeController : ControllerWithResultBase
    {
        private readonly IList<IService> _services;

        public InitializeController(IList<IService> services, ControllerFactory controllerFactory)
            : base(controllerFactory)
        {
            _services = services;
        }

        protected override async void OnStart()
        {
            await InitializeServices();
            Complete(new ControllerResultBase(this));
        }

        private async Task InitializeServices()
        {
            // Each service starts only after the previous one has finished. An exception from any
            // service ends the loop, and Complete is not reached.
            foreach (var service in _services)
            {
                await service.Initialize(StopToken);
            }
        }
    }
}
