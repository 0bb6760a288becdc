/*
 * Store types reported in store popup analytics; VIP is the only value.
 */
namespace ColorGarden
{
    public enum PurchaseStoreType
    {
        VIP
    }
}
