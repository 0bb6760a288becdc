/*
 * Listens to every injected VIP popup dispatcher. When any of them raises VipPopupShown, it opens
 * a VipPopupController with the trigger string as its argument. Start does nothing, and
 * subscriptions are added and removed per dispatcher in matching loops.
 */
using System.Collections.Generic;
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class VipController : ControllerBase
    {
        private readonly IList<IVipPopupEvent> _vipPopupEventDispatchers;

        public VipController(IList<IVipPopupEvent> vipPopupEventDispatchers, ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _vipPopupEventDispatchers = vipPopupEventDispatchers;
        }

        protected override void OnStart()
        {
        }

        protected override void AddEventHandlers()
        {
            foreach (var vipPopupEventDispatcher in _vipPopupEventDispatchers)
            {
                vipPopupEventDispatcher.VipPopupShown += VipPopupEventDispatcherOnVipPopupShown;
            }
        }

        protected override void RemoveEventHandlers()
        {
            foreach (var vipPopupEventDispatcher in _vipPopupEventDispatchers)
            {
                vipPopupEventDispatcher.VipPopupShown -= VipPopupEventDispatcherOnVipPopupShown;
            }
        }

        private void VipPopupEventDispatcherOnVipPopupShown(string triggeredBy)
        {
            // VipPopupController.SetArg casts this to string and sends it with its analytics
            // events.
            CreateAndAddController<VipPopupController>(triggeredBy);
        }
    }
}
