/*
 * Scriptable asset with the VIP tuning values. EconomyController multiplies the energy cap and
 * refill step by the integer multiplier, and the harvest rate by the float boost.
 */
using UnityEngine;

namespace ColorGarden
{
    [CreateAssetMenu(fileName = "VipSubscription Config")]
    public class VipSubscriptionConfig : ScriptableObject
    {
        [Tooltip("Packs granted at once when the subscription starts")]
        public int EnergyInstantly = 10;

        [Tooltip("Multiplies the packs cap and the packs per refill period")]
        public int VipEnergyPerDurationMultiplier = 2;

        [Tooltip("Multiplies the harvested coins per hour")]
        public float BoostCoinsPerMinMultiplier = 1.2f;
    }
}
