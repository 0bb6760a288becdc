/*
 * Saves user data after purchases. It listens for Purchased on the VIP or regular store, picked by
 * the VIP flag when it subscribes, and for the game manager's VIP purchase completion. Either
 * event first saves the game model and then sends the user progression to the user data service.
 * Starting does nothing, so the controller's work happens only through these events while it runs.
 */
using ColorGarden.Player;
using Game.Scripts.Model;
using Infra.Controllers.Core;
using Zenject;

namespace ColorGarden.Lobby.Controllers
{
    public class SaveDataController : ControllerBase
    {
        private readonly IGameManager _gameManager;
        private readonly IGameModel _gameModel;
        private readonly IUserDataService _userDataService;
        private readonly IPurchaseStoreUI _purchaseStore;
        private readonly IPurchaseStoreUI _purchaseVipStore;
        private readonly IUserModel _userModel;

        /// <summary>
        /// Chosen on each access, so subscription and unsubscription target whichever store matches
        /// the VIP flag at that moment.
        /// </summary>
        private IPurchaseStoreUI PurchaseStore => _userModel.IsVIPSubscribed ? _purchaseVipStore : _purchaseStore;
        
        public SaveDataController(
            IGameManager gameManager, 
            IGameModel gameModel, 
            IUserDataService userDataService, 
            IUserModel userModel,
            [Inject(Id = "PurchaseStore")] IPurchaseStoreUI purchaseStore,
            [Inject(Id = "PurchaseVIPStore")] IPurchaseStoreUI purchaseVipStore,
            ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _gameManager = gameManager;
            _gameModel = gameModel;
            _userDataService = userDataService;
            _purchaseStore = purchaseStore;
            _purchaseVipStore = purchaseVipStore;
            _userModel = userModel;
        }

        protected override void OnStart()
        {
        }

        protected override void AddEventHandlers()
        {
            PurchaseStore.Purchased += OnProductPurchased;
            _gameManager.VipPurchaseCompleted += GameManagerOnVipPurchaseCompleted;
        }
        
        protected override void RemoveEventHandlers()
        {
            PurchaseStore.Purchased -= OnProductPurchased;
            _gameManager.VipPurchaseCompleted -= GameManagerOnVipPurchaseCompleted;
        }

        private void GameManagerOnVipPurchaseCompleted()
        {
            SavePurchasedData();
        }

        /// <summary>
        /// The purchase type and amount are ignored, so every purchase triggers the same full save.
        /// </summary>
        private void OnProductPurchased(RewardType type, long amount)
        {
            SavePurchasedData();   
        }
        
        /// <summary>
        /// Each call starts its own save without waiting for earlier ones to finish.
        /// </summary>
        private async void SavePurchasedData()
        {
            // The model is saved first so that the UserProgression sent next reflects its state,
            // and the send passes the base controller's StopToken.
            _gameModel.SaveUserData();
            await _userDataService.SaveUserData(_gameModel.UserProgression, StopToken);
        }
    }
}
