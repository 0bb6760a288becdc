/*
 * Generic base for popups whose only outcomes are submit and close. It subscribes to both events
 * and completes with a TResult built by reflection: true on submit, false on close. It does not
 * show or hide the popup itself.
 */
using System;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views.Popups;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class PopupController<TPopup, TResult> : ControllerWithResultBase<TResult> 
        where TPopup : IPopup
        where TResult : PopupControllerResult
    {
        /// <summary>
        /// Protected so derived controllers can show and configure the popup in their own start and
        /// stop steps.
        /// </summary>
        protected readonly TPopup _popup;

        public PopupController(TPopup popup, ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _popup = popup;
        }

        protected override void AddEventHandlers()
        {
            _popup.Submitted += PopupOnSubmitButtonClicked;
            _popup.Closed += PopupOnCloseButtonClicked;
        }

        protected override void RemoveEventHandlers()
        {
            _popup.Submitted -= PopupOnSubmitButtonClicked;
            _popup.Closed -= PopupOnCloseButtonClicked;
        }

        private void PopupOnSubmitButtonClicked()
        {
            // The constraint only ensures TResult derives from PopupControllerResult.
            // CreateInstance also needs a public constructor that accepts this controller and a
            // bool, and it throws MissingMethodException at run time if there is none.
            Complete((TResult)Activator.CreateInstance(typeof(TResult), this, true));
        }

        private void PopupOnCloseButtonClicked()
        {
            Complete((TResult)Activator.CreateInstance(typeof(TResult), this, false));
        }
    }
}
