/*
 * Coins variant of the rewarded-video collect popup: it binds the popup registered under
 * "CoinsFromRV" and turns its float amount argument into display text.
 */
using ColorGarden.Lobby.Views.Popups;
using ColorGarden.Lobby.Event;
using Infra.Controllers.Core;
using UnityEngine;
using Zenject;

namespace ColorGarden.Lobby.Controllers
{
    public class CollectCoinsFromRVPopupController : CollectItemsFromRVPopupController
    {
        public CollectCoinsFromRVPopupController([Inject(Id = "CoinsFromRV")] ICollectItemsFromRVPopup popup,
                 ControllerFactory controllerFactory)
          : base(popup, controllerFactory)
        {
        }

        protected override void SetArg(object arg)
        {
            // The unboxing cast needs a boxed float; a boxed int or double throws
            // InvalidCastException.
            _amountTextArg = ((float)arg).ToString();
        }
    }
}
