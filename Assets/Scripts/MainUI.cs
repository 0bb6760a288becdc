/*
 * Opens one of two purchase stores, injected by id, depending on the player's VIP subscription.
 */
using ColorGarden.Lobby;
using Game.Scripts.Model;
using Zenject;

namespace Assets.Scripts
{
    public class MainUI : MonoSingleton<MainUI>
    {
        [Inject] private IUserModel _userModel;
        [Inject(Id = "PurchaseStore")] private IPurchaseStoreUI _purchaseStore;
        [Inject(Id = "PurchaseVIPStore")] private IPurchaseStoreUI _purchaseVipStore;

        /// <summary>
        /// VIP subscribers get the store bound as "PurchaseVIPStore" and everyone else gets
        /// "PurchaseStore"; triggeredBy is passed through to Open.
        /// </summary>
        public void OpenStore(string triggeredBy)
        {
            (_userModel.IsVIPSubscribed ? _purchaseVipStore : _purchaseStore).Open(triggeredBy);
        }

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
        }
    }
}
