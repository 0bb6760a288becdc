/*
 * Runs the lobby's top panel. On start it shows the view and starts child controllers for the
 * block box and coins panels, plus a debug panel in debug mode. A purchase from the current store
 * starts an AtoB controller that moves reward particles to the panel. Each arrival steps the
 * displayed coin or energy count up, and the final callback writes the real total. It also mirrors
 * star changes and opens the harvest popup when a CollectHarvestEvent bubbles up from the coins
 * controller.
 */
using Assets.Game.BELBEREL_Engine.Scripts.Data;
using ColorGarden.Lobby.Controllers.Results;
using ColorGarden.Lobby.Event;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using Infra.AtoB;
using Infra.AudioManager;
using Infra.Controllers.Core;
using UnityEngine;
using Zenject;

namespace ColorGarden.Lobby.Controllers
{
    public class TopPanelController : ControllerBase
    {
        /// <summary>
        /// Coins always use this many particles, while energy uses the purchased amount capped at
        /// this value.
        /// </summary>
        private const int MAXIMUM_REWARD_PARTICLES = 20;
        private readonly ITopPanelView _topPanelView;
        private readonly IUserModel _userModel;
        private readonly IViewAudioManager _viewAudioManager;
        private AtoBConfiguration _atoBConfiguration;
        private readonly IGameManager _gameManager;
        private readonly IPurchaseStoreUI _purchaseStore;
        private readonly IPurchaseStoreUI _purchaseVipStore;

        /// <summary>
        /// State of the purchase being animated. It is replaced on each purchase and read by both
        /// AtoB callbacks.
        /// </summary>
        private PurchasedAnimationInfo _currentPurchasedInfo;

        private IPurchaseStoreUI PurchaseStore
        {
            get
            {
                // Evaluated on each access, so the store chosen depends on the VIP flag at the
                // moment AddEventHandlers or RemoveEventHandlers runs.
                return _userModel.IsVIPSubscribed ? 
                    _purchaseVipStore : 
                    _purchaseStore;
            }
        }

        public TopPanelController(IGameManager gameManager, [Inject(Id = "PurchaseStore")] IPurchaseStoreUI purchaseStore, [Inject(Id = "PurchaseVIPStore")] IPurchaseStoreUI purchaseVipStore, ITopPanelView topPanelView, AtoBConfiguration atoBConfiguration, ControllerFactory controllerFactory, IUserModel userModel, IViewAudioManager viewAudioManager) : base(controllerFactory)
        {
            _topPanelView = topPanelView;
            _viewAudioManager = viewAudioManager;
            _atoBConfiguration = atoBConfiguration;
            _gameManager = gameManager;
            _purchaseStore = purchaseStore;
            _purchaseVipStore = purchaseVipStore;
            _userModel = userModel;
        }

        protected override void OnStart()
        {
            _topPanelView.ViewAudioManager = _viewAudioManager;
            _topPanelView.SetActive(true);
            CreateAndStart<TopPanelBlockBoxController>();
            CreateAndStart<TopPanelCoinsController>();

            // The instance null check comes first, so DebugMode is read only when a configuration
            // exists.
            if (GameConfiguration.instance != null && GameConfiguration.DebugMode)
            {
                CreateAndStart<DebugPanelController>();
            }
        }

        protected override void OnStop()
        {
            _topPanelView.SetActive(false);
        }

        protected override void AddEventHandlers()
        {
            PurchaseStore.Purchased += OnPurchaseStoreProductPurchased;
            _userModel.StarsChanged += UserModelOnStarsChanged;
        }

        protected override void RemoveEventHandlers()
        {
            PurchaseStore.Purchased -= OnPurchaseStoreProductPurchased;
            _userModel.StarsChanged -= UserModelOnStarsChanged;
        }

        private async void OnPurchaseStoreProductPurchased(RewardType type, long amount)
        {
            GameObject movingPrefab = null;

            _currentPurchasedInfo = new PurchasedAnimationInfo
            {
                CurrentPurchaseType = type,
                RewardAmount = amount
            };

            // Other reward types keep movingPrefab null and the default 15 particles.
            switch (_currentPurchasedInfo.CurrentPurchaseType)
            {
                case RewardType.Coins:
                    _currentPurchasedInfo.ParticlesCount = MAXIMUM_REWARD_PARTICLES;
                    movingPrefab = _atoBConfiguration.Prefabs.CoinMovingObject;
                    break;
                case RewardType.Energy:
                    // For example, 5 energy gives 5 particles and 50 energy gives 20.
                    _currentPurchasedInfo.ParticlesCount = amount > MAXIMUM_REWARD_PARTICLES ? MAXIMUM_REWARD_PARTICLES : (int)amount;
                    movingPrefab = _atoBConfiguration.Prefabs.PackMovingObject;
                    break;
            }

            var atoBData = _topPanelView.PrepareDataToAnimate(movingPrefab, _currentPurchasedInfo.ParticlesCount, _currentPurchasedInfo.CurrentPurchaseType);
            atoBData.onCompleteItem = OnOnePeaceOfRewardReachTarget;
            atoBData.onCompleteAllItems = OnAtoBCompleted;

            await CreateAndAddController<AtoBController>(atoBData);
        }

        private void OnAtoBCompleted()
        {
            switch (_currentPurchasedInfo.CurrentPurchaseType)
            {
                case RewardType.Coins:
                    AddCoins();
                    break;
                case RewardType.Energy:
                    AddEnergy();
                    break;
                default:
                    break;
            }
        }

        private void OnOnePeaceOfRewardReachTarget()
        {
            _currentPurchasedInfo.ReachedRewardsCount++;

            // The shown count is the manager's amount minus the reward, plus RewardAmount /
            // amountLeftToReceive in integer division. For example, with 1000 coins over 20
            // particles, the first arrival leaves 19 and adds 1000/19 = 52. The 19th leaves 1 and
            // adds the full 1000, which matches the manager's amount.
            var amountLeftToReceive = _currentPurchasedInfo.ParticlesCount - _currentPurchasedInfo.ReachedRewardsCount;

            switch (_currentPurchasedInfo.CurrentPurchaseType)
            {
                case RewardType.Coins:
                    // The last particle leaves zero remaining. Returning here avoids dividing by
                    // zero and leaves the final update to OnAtoBCompleted.
                    if (amountLeftToReceive <= 0)
                        return;
                    _topPanelView.UpdateCoinsAmountView(_gameManager.GetPaidCoins().Amount - _currentPurchasedInfo.RewardAmount + (_currentPurchasedInfo.RewardAmount / amountLeftToReceive));
                    break;
                case RewardType.Energy:
                    if (amountLeftToReceive <= 0)
                        return;
                    _topPanelView.UpdateEnergyAmountView(_gameManager.GetBlockEnergy().Amount - (int)_currentPurchasedInfo.RewardAmount + ((int)_currentPurchasedInfo.RewardAmount / amountLeftToReceive));
                    break;
                default:
                    break;
            }
        }

        private void AddCoins()
        {
            // Coins use UpdateCoinsAmount here rather than the view-only update used for each
            // particle.
            _topPanelView.UpdateCoinsAmount(_gameManager.GetPaidCoins().Amount);
        }

        private void AddEnergy()
        {
            _topPanelView.UpdateEnergyAmountView(_gameManager.GetBlockEnergy().Amount);
        }

        protected override bool HandleEvent(object e)
        {
            switch (e)
            {
                // Sent upward by TopPanelCoinsController. Returning true marks it handled, and
                // other events go to the base.
                case CollectHarvestEvent _:
                    CollectHarvest();
                    return true;
            }

            return base.HandleEvent(e);
        }

        private void UserModelOnStarsChanged()
        {
            // Pushes the model's star total to the view whenever it changes.
            _topPanelView.SetStars(_userModel.StarsCollected);
        }

        private void CollectHarvest()
        {
            CreateAndAddController<CollectHarvestingPopupController>();
        }
    }
}
