/*
 * Controller whose start step does nothing; the tile builder starts it alongside its other
 * children.
 */
using Infra.Controllers.Core;

namespace ColorGarden.TileBuilder
{
    public class TileController : ControllerBase
    {
        public TileController(ControllerFactory controllerFactory) : base(controllerFactory)
        {
        }
        
        protected override void OnStart()
        {
        }
    }
}
