/*
 * Serializable store product holding an id, a display price, a reward type and an amount.
 */
using System;

namespace ColorGarden
{
    [Serializable]
    public class PurchaseStoreProduct
    {
        public string Id;
        public string Price;
        public RewardType RewardType;
        public long Amount;
    }
}
