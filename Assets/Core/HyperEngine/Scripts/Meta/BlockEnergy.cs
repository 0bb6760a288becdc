/*
 * Saved energy amount and next refill time; MinValue means no timer.
 */
using System;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
    [Serializable]
    public class BlockEnergy
    {
        public int Amount;
        public DateTime UpdateDate = DateTime.MinValue;
    }
}
