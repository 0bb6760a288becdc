using System;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
    [Serializable]
    public class MapRVProgress
    {
        public int CoinsRVCounter;
        public DateTime NextCoinsRVDate = DateTime.MinValue;
        public int EnergyRVCounter;
        public DateTime NextEnergyRVDate = DateTime.MinValue;
    }
}
