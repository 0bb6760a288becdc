/*
 * Fills one store entry from a product and forwards clicks on its buy button to the given
 * callback, together with that product.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views
{
    public class StoreProductView : MonoBehaviour
    {
        [SerializeField]
        private Button _buyButton;

        [SerializeField]
        private TextMeshProUGUI _titleText;

        [SerializeField]
        private TextMeshProUGUI _priceText;

        public void Initialize(PurchaseStoreProduct product, Action<PurchaseStoreProduct> buy)
        {
            name = product.Id;
            // VIP gets a fixed title. Other products show the amount with group separators and a
            // unit, for example 3000 coins as "3,000 coins" (separator depends on culture) and 20
            // energy as "20 packs".
            _titleText.text = product.RewardType == RewardType.Vip ? "VIP" : $"{product.Amount:N0} {(product.RewardType == RewardType.Coins ? "coins" : "packs")}";
            _priceText.text = product.Price;
            _buyButton.onClick.AddListener(() => buy(product));
        }
    }
}
