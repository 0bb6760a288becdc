/*
 * Result type the loading controllers complete with; it carries only its source controller.
 */
using Infra.Controllers.Core;

namespace ColorGarden.Load
{
    public class LoadResult : ControllerResultBase
    {
        public LoadResult(ControllerBase controller) : base(controller)
        {
        }
    }
}
