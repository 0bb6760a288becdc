// Stand-in for the in-app billing SDK (Unity IAP): it answers every purchase unpaid unless a test's own call has set it to pay.
using System;

namespace UnityEngine.Purchasing
{
    public static class Billing
    {
        public static bool Pays { get; set; }

        public static void Purchase(string productId, Action<bool> completed)
        {
            Debug.Log($"Billing: {productId} {(Pays ? "paid" : "not paid")}");
            completed(Pays);
        }
    }
}
