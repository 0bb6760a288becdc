/*
 * Per-map ad coin reward amount and its daily limit.
 */
using System;

namespace Game.Scripts.Game.RVSystem
{
    [Serializable]
    public class CoinsRVSystem
    {
        public long CoinsRVAmount;
        public int CoinsRVLimitPerDay;
    }
}
