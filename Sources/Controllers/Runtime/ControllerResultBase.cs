/*
 * A result value that records which controller produced it.
 */
namespace Infra.Controllers.Core
{
    public class ControllerResultBase
    {
        public ControllerResultBase(ControllerBase controller)
        {
            Controller = controller;
        }

        public ControllerBase Controller { get; }
    }
}
