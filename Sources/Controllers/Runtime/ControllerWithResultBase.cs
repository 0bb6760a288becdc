/*
 * A shorthand for a controller whose result type is ControllerResultBase.
 */
namespace Infra.Controllers.Core
{
    public abstract class ControllerWithResultBase : ControllerWithResultBase<ControllerResultBase>
    {
        protected ControllerWithResultBase(ControllerFactory controllerFactory) : base(controllerFactory)
        {
        }
    }
}
