/*
 * Shows the animated map-unlock popup with the required-stars text from the start argument, and
 * switches a separate unlock effect on when the popup reports its animation has started. When the
 * popup's Closed event fires, the effect is switched off and the controller completes. The stars
 * text and audio manager are handed to the popup before it is activated and its open animation is
 * played. The only Complete call passes true, so this controller never reports a declined result.
 */
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Views;
using ColorGarden.Lobby.Views.Popups;
using Game.Scripts.Game.Popups;
using Infra.AudioManager;
using Infra.Controllers.Core;
using Infra.Observers;

namespace ColorGarden.Lobby.Controllers
{
    public class MapUnlockAnimatedPopupController : ControllerWithResultBase<PopupControllerResult>
    {
        private readonly IMapUnlockAnimatedPopup _mapUnlockAnimatedPopup;
        private readonly IMapUnlockEffect _mapUnlockEffect;
        private readonly IPopupManager _popupManager;
        private readonly IViewAudioManager _viewAudioManager;

        /// <summary>
        /// Filled by SetArg before OnStart copies it into the popup; it is passed on as text and
        /// never parsed.
        /// </summary>
        public string _requiredStarsAmount;

        public MapUnlockAnimatedPopupController(
            IMapUnlockAnimatedPopup mapUnlockAnimatedPopup,
            IMapUnlockEffect mapUnlockEffect,
            IPopupManager popupManager,
            ControllerFactory controllerFactory,
            IViewAudioManager viewAudioManager) : base(controllerFactory)
        {
            _mapUnlockAnimatedPopup = mapUnlockAnimatedPopup;
            _popupManager = popupManager;
            _viewAudioManager = viewAudioManager;
            _mapUnlockEffect = mapUnlockEffect;
        }
        
        protected override void SetArg(object arg)
        {
            // A null argument stays null, while any non-string argument makes this cast throw
            // InvalidCastException.
            _requiredStarsAmount = (string)arg;
        }

        protected override void AddEventHandlers()
        {
            // The popup's Closed event, not an animation event, is what ends this controller, even
            // though the handler's name says otherwise.
            _mapUnlockAnimatedPopup.Closed += MapUnlockAnimatedPopupOnAnimationCompleted;
            _mapUnlockAnimatedPopup.AnimationStarted += MapUnlockAnimatedPopupOnAnimationStarted;
        }

        protected override void RemoveEventHandlers()
        {
            _mapUnlockAnimatedPopup.Closed -= MapUnlockAnimatedPopupOnAnimationCompleted;
            _mapUnlockAnimatedPopup.AnimationStarted -= MapUnlockAnimatedPopupOnAnimationStarted;
        }

        protected override void OnStart()
        {
            // Both values are assigned before SetActive and PlayOpenAnimation so the popup already
            // has them when it opens.
            _mapUnlockAnimatedPopup.ViewAudioManager = _viewAudioManager;
            _mapUnlockAnimatedPopup.StarsAmount = _requiredStarsAmount;
            _mapUnlockAnimatedPopup.SetActive(true);
            _mapUnlockAnimatedPopup.PlayOpenAnimation();
        }

        protected override void OnStop()
        {
            _mapUnlockAnimatedPopup.SetActive(false);
        }

        private void MapUnlockAnimatedPopupOnAnimationStarted()
        {
            _mapUnlockEffect.SetEffectActive(true);
        }

        private void MapUnlockAnimatedPopupOnAnimationCompleted()
        {
            // The effect is turned off before Complete so it does not outlive the popup that
            // started it.
            _mapUnlockEffect.SetEffectActive(false);
            Complete(new PopupControllerResult(this, true));
        }
    }
}
