/*
 * Lists the two store popup actions that the popup analytics event reports.
 */
namespace ColorGarden
{
    public enum AnalyticsPurchaseStorePopupAction
    {
        Shown,
        Closed
    }
}
