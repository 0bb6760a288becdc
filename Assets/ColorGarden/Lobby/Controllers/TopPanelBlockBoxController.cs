/*
 * Opens the payment page when the block box view's add-more button is clicked, passing a fixed
 * source string. OnStart does nothing, since all work happens in the click handler.
 */
using Game.Scripts.UI.GameTopPanel;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class TopPanelBlockBoxController : ControllerBase
    {
        private readonly IBlockBoxView _blockBoxView;
        /// <summary>
        /// Passed as the argument of the PaymentPageController this controller creates.
        /// </summary>
        private const string StoreFrom = "TopPanel/AddMoreEnergyButtonClicked";

        public TopPanelBlockBoxController(IBlockBoxView blockBoxView, ControllerFactory controllerFactory) : base(
            controllerFactory)
        {
            _blockBoxView = blockBoxView;
        }

        protected override void OnStart()
        {
        }

        protected override void AddEventHandlers()
        {
            _blockBoxView.AddMoreCoinsClicked += BlockBoxViewOnAddMoreCoinsClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _blockBoxView.AddMoreCoinsClicked -= BlockBoxViewOnAddMoreCoinsClicked;
        }
        
        private void BlockBoxViewOnAddMoreCoinsClicked()
        {
            CreateAndAddController<PaymentPageController>(StoreFrom);
        }
    }
}
