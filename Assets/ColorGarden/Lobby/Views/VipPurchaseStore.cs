/*
 * Store variant that lists the config's VIP-priced products instead of the regular ones.
 */
using System.Collections.Generic;

namespace ColorGarden.Lobby.Views
{
    public class VipPurchaseStore : PurchaseStore
    {
        protected override List<PurchaseStoreProduct> Products => Config.VipProducts;
    }
}
