/*
 * Controller that resolves true once the player has accepted the terms. It shows the terms popup
 * only when no acceptance is stored, and approving saves the flag so later starts complete at once
 * without the popup.
 */
using ColorGarden.Load.View;
using Infra.Controllers.Core;
using Infra.Core;

namespace ColorGarden.Initialization
{
    public class TermsPopupController : ControllerWithResultBase<bool>
    {
        private const string TermsAcceptedKey = "TermsAccepted";

        private readonly ITermsPopup _termsPopup;
        private readonly ILocalStorage _localStorage;

        public TermsPopupController(ITermsPopup termsPopup, ILocalStorage localStorage,
            ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _termsPopup = termsPopup;
            _localStorage = localStorage;
        }

        protected override void AddEventHandlers()
        {
            _termsPopup.OnApproved += OnApproved;
        }

        protected override void RemoveEventHandlers()
        {
            _termsPopup.OnApproved -= OnApproved;
        }

        protected override void OnStart()
        {
            if (_localStorage.GetData<bool>(TermsAcceptedKey))
            {
                // This controller only ever calls Complete with true, and returning here skips
                // showing the popup.
                Complete(true);
                return;
            }

            _termsPopup.SetActive(true);
        }

        private void OnApproved()
        {
            // The flag is stored before completing, so the next OnStart takes the early exit
            // above.
            _localStorage.SetData(TermsAcceptedKey, true);
            Complete(true);
        }
    }
}
