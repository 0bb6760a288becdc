/*
 * Energy variant of the rewarded-video collect popup: it binds the popup registered under
 * "EnergyFromRV" and turns its int argument into text.
 */
using Infra.Controllers.Core;
using Zenject;
using ColorGarden.Lobby.Views.Popups;

namespace ColorGarden.Lobby.Controllers
{
    public class CollectEnergyFromRVPopupController : CollectItemsFromRVPopupController
    {
        public CollectEnergyFromRVPopupController([Inject(Id = "EnergyFromRV")] ICollectItemsFromRVPopup popup,
            ControllerFactory controllerFactory)
            : base(popup, controllerFactory)
        {
        }

        protected override void SetArg(object arg)
        {
            // The unboxing cast needs a boxed int; a boxed float throws InvalidCastException.
            _amountTextArg = ((int)arg).ToString();
        }
    }
}
