/*
 * Store popup that builds one product button per configured product on Awake, buys through
 * Billing, and grants rewards through the game manager when a purchase is paid. Buy is static, so
 * the purchase-and-grant path works without a store instance. The instance click handler adds
 * raising Purchased and closing the store. Subclasses change the listed products by overriding
 * Products, which Awake reads once.
 */
using System;
using System.Collections.Generic;
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using Infra.AudioManager;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

namespace ColorGarden.Lobby.Views
{
    public class PurchaseStore : MonoBehaviour, IPurchaseStoreUI
    {
        private const string PurchaseTrigger = "PurchaseStore";

        /// <summary>
        /// Awake reads this through Products, so it must already be injected when Awake runs.
        /// </summary>
        [Inject] protected PurchaseStoreConfig Config;

        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [Header("Products:")]
        [SerializeField]
        private StoreProductView _productPrefab;

        [SerializeField]
        private Transform _productsContainer;

        public IViewAudioManager ViewAudioManager { private get; set; }

        public event Action Closed;

        public event Action<RewardType, long> Purchased;

        protected virtual List<PurchaseStoreProduct> Products => Config.Products;

        public static void Buy(PurchaseStoreProduct product, Action<bool> completed = null)
        {
            Billing.Purchase(product.Id, isPaid =>
            {
                // The UI manager is told every result, paid or not, before any reward is granted.
                GameUIManager.instance.NotifyPurchase(isPaid);
                if (isPaid)
                {
                    Grant(product);
                }

                completed?.Invoke(isPaid);
            });
        }

        public void Open(string triggeredBy)
        {
            Debug.Log($"{name} opened by {triggeredBy}");
            gameObject.SetActive(true);
        }

        private void Awake()
        {
            _closeButton.onClick.AddListener(HandleCloseButtonClick);
            // The template is hidden so only clones appear. Each clone copies that inactive state,
            // so it is activated explicitly.
            _productPrefab.gameObject.SetActive(false);
            foreach (var product in Products)
            {
                var productView = Instantiate(_productPrefab, _productsContainer);
                productView.gameObject.SetActive(true);
                productView.Initialize(product, HandleProductClick);
            }
        }

        private static void Grant(PurchaseStoreProduct product)
        {
            var gameManager = GameManager.instance;
            switch (product.RewardType)
            {
                case RewardType.Coins:
                    // Coins are set to the paid coins held plus the product amount, for example
                    // 200 held plus coins_big's 3000 gives 3200.
                    gameManager.UpdateCoinsAmount(gameManager.GetPaidCoinsAmount() + product.Amount);
                    break;
                case RewardType.Energy:
                    // The long amount is cast to int before adding, so packs_big adds 20 to the
                    // current energy, recorded as paid energy with this store's trigger label.
                    gameManager.UpdateBlockEnergyAmount(gameManager.GetBlockEnergy().Amount + (int)product.Amount,
                        BlockEnergyType.Paid, PurchaseTrigger, false);
                    break;
                case RewardType.Vip:
                    // For VIP only the subscription flag is set; the product's Amount is not used.
                    gameManager.SetSubscription(true);
                    break;
            }
        }

        private void HandleProductClick(PurchaseStoreProduct product)
        {
            ViewAudioManager?.PlaySound("ButtonClicked");
            Buy(product, isPaid =>
            {
                // An unpaid result leaves the store open and raises nothing.
                if (!isPaid)
                {
                    return;
                }

                // VIP purchases close the store without raising Purchased.
                if (product.RewardType != RewardType.Vip)
                {
                    Purchased?.Invoke(product.RewardType, product.Amount);
                }

                Close();
            });
        }

        private void HandleCloseButtonClick()
        {
            ViewAudioManager?.PlaySound("ButtonClicked");
            Close();
        }

        private void Close()
        {
            // The store is deactivated before Closed fires, so handlers already see it hidden.
            gameObject.SetActive(false);
            Closed?.Invoke();
        }
    }
}
