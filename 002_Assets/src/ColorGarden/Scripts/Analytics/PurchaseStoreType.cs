namespace ColorGarden
{
    public enum PurchaseStoreType
    {
        Regular,
        VIP
    }
}
