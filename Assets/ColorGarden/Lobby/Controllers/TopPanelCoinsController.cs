/*
 * Reacts to the coins view's buttons. Add-more opens the payment page with a source string, and
 * collect-harvest sends a CollectHarvestEvent upward, where TopPanelController opens the harvest
 * popup.
 */
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;
using ColorGarden.Lobby.Event;

namespace ColorGarden.Lobby.Controllers
{
    public class TopPanelCoinsController : ControllerBase
    {
        private readonly ICoinsView _coinsView;
        /// <summary>
        /// Argument given to the created PaymentPageController.
        /// </summary>
        private const string StoreFrom = "TopPanel/AddMoreCoinsButtonClicked";

        public TopPanelCoinsController(ICoinsView coinsView, ControllerFactory controllerFactory) : base(
            controllerFactory)
        {
            _coinsView = coinsView;
        }

        protected override void OnStart()
        {
        }

        protected override void AddEventHandlers()
        {
            _coinsView.AddMoreCoinsClicked += CoinsViewOnAddMoreCoinsClicked;
            _coinsView.CollectHarvestedCoinsClicked += CoinsViewOnCollectHarvestedCoinsClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _coinsView.AddMoreCoinsClicked -= CoinsViewOnAddMoreCoinsClicked;
            _coinsView.CollectHarvestedCoinsClicked -= CoinsViewOnCollectHarvestedCoinsClicked;
        }

        private void CoinsViewOnAddMoreCoinsClicked()
        {
            CreateAndAddController<PaymentPageController>(StoreFrom);
        }

        private void CoinsViewOnCollectHarvestedCoinsClicked()
        {
            // Bubbling lets the parent TopPanelController, which starts this controller, handle
            // the event.
            DispatchBubblingEvent(new CollectHarvestEvent());
        }
    }
}
