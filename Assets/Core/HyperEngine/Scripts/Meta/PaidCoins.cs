/*
 * Spendable coins, the harvested pool awaiting collection and the last accrual time.
 */
using System;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
    [Serializable]
    public class PaidCoins
    {
        public double Amount;
        public double HarvestedAmount;
        public DateTime LastAccumulationCoinsDate;
    }
}
