/*
 * Opens the purchase store UI with the string that triggered it, using the VIP store when the user
 * is VIP-subscribed and the regular store otherwise. The controller completes with a plain result,
 * carrying no success flag, when that store closes.
 */
using Game.Scripts.Model;
using Infra.AudioManager;
using Infra.Controllers.Core;
using UnityEngine;
using Zenject;

namespace ColorGarden.Lobby.Controllers
{
    /// <summary>
    /// Contains all the logic related to the payment page.
    /// </summary>
    public class PaymentPageController : ControllerWithResultBase
    {
        private readonly IGameManager _gameManager;
        private readonly IPurchaseStoreUI _purchaseStore;
        private readonly IPurchaseStoreUI _purchaseVipStore;
        private readonly IViewAudioManager _viewAudioManager;
        private readonly IUserModel _userModel;

        private string _triggeredBy;

        /// <summary>
        /// Evaluated anew on each use, so the Closed subscription, the Open call and the
        /// unsubscription each go to whichever store matches the VIP flag at that moment.
        /// </summary>
        IPurchaseStoreUI PurchaseStore => _userModel.IsVIPSubscribed ? _purchaseVipStore : _purchaseStore;

        public PaymentPageController(
            IGameManager gameManager,
            [Inject(Id = "PurchaseStore")] IPurchaseStoreUI purchaseStore,
            [Inject(Id = "PurchaseVIPStore")] IPurchaseStoreUI purchaseVipStore,
            IUserModel userModel,
            IViewAudioManager viewAudioManager,
            ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _gameManager = gameManager;
            _purchaseStore = purchaseStore;
            _purchaseVipStore = purchaseVipStore;
            _userModel = userModel;
            _viewAudioManager = viewAudioManager;
        }
        
        protected override void SetArg(object arg)
        {
            // Unlike the direct casts in the other controllers, "as" turns a non-string argument
            // into null instead of throwing.
            _triggeredBy = arg as string;
        }  

        protected override void OnStart()
        {
            // The audio manager is assigned before Open so the store already has it when it
            // appears.
            PurchaseStore.ViewAudioManager = _viewAudioManager;
            PurchaseStore.Open(_triggeredBy);
        }

        protected override void AddEventHandlers() 
        {
            PurchaseStore.Closed += PurchaseStoreOnClosed;
        }

        protected override void RemoveEventHandlers() 
        {
            PurchaseStore.Closed -= PurchaseStoreOnClosed;
        }

        private void PurchaseStoreOnClosed()
        {
            Complete(new ControllerResultBase(this));
        }
    }
}
