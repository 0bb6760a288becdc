/*
 * Scriptable asset listing the regular and VIP store products, with default lists for newly
 * created assets. Values serialized in the asset replace these defaults.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ColorGarden
{
    [CreateAssetMenu(fileName = "PurchaseStore Config")]
    public class PurchaseStoreConfig : ScriptableObject
    {
        /// <summary>
        /// Prices are display strings only; nothing here parses them. vip_weekly's Amount of 1 is
        /// ignored when it is granted.
        /// </summary>
        public List<PurchaseStoreProduct> Products = new List<PurchaseStoreProduct>
        {
            new PurchaseStoreProduct { Id = "coins_small", Price = "$0.99", RewardType = RewardType.Coins, Amount = 500 },
            new PurchaseStoreProduct { Id = "coins_big", Price = "$4.99", RewardType = RewardType.Coins, Amount = 3000 },
            new PurchaseStoreProduct { Id = "packs_small", Price = "$0.99", RewardType = RewardType.Energy, Amount = 5 },
            new PurchaseStoreProduct { Id = "packs_big", Price = "$2.99", RewardType = RewardType.Energy, Amount = 20 },
            new PurchaseStoreProduct { Id = "vip_weekly", Price = "$4.99", RewardType = RewardType.Vip, Amount = 1 }
        };

        /// <summary>
        /// The VIP list gives more for less, for example vip_coins_big gives 3600 for $3.99 against
        /// coins_big's 3000 for $4.99, and it has no subscription entry.
        /// </summary>
        public List<PurchaseStoreProduct> VipProducts = new List<PurchaseStoreProduct>
        {
            new PurchaseStoreProduct { Id = "vip_coins_small", Price = "$0.79", RewardType = RewardType.Coins, Amount = 600 },
            new PurchaseStoreProduct { Id = "vip_coins_big", Price = "$3.99", RewardType = RewardType.Coins, Amount = 3600 },
            new PurchaseStoreProduct { Id = "vip_packs_small", Price = "$0.79", RewardType = RewardType.Energy, Amount = 6 },
            new PurchaseStoreProduct { Id = "vip_packs_big", Price = "$2.39", RewardType = RewardType.Energy, Amount = 24 }
        };
    }
}
