/*
 * Serializable save data for one player: coins and energy, stars, VIP state, harvest bonus and ad
 * counters, settings, and per-tile and per-map dictionaries.
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Model;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
    [Serializable]
    public class PlayerProgressData
    {
        public GameWealth GameWealth = new GameWealth();
        public int StarsCollected;
        public string LastMapPlayed;
        public long CachedId;
        public bool IsSubscribed;
        public double HarvestingCoinsBonus;
        public int HarvestingRVCounter;
        /// <summary>
        /// Day the HarvestingRVCounter belongs to; EconomyController resets the counter when the
        /// day changes.
        /// </summary>
        public DateTime HarvestingRVDay;
        public bool IsNotifyMe = true;
        public bool IsRateUsShown;
        public Dictionary<string, TileState> TileStates = new Dictionary<string, TileState>();
        public Dictionary<string, MapRVProgress> CoinsRV = new Dictionary<string, MapRVProgress>();
        public Dictionary<string, MapRVProgress> EnergyRV = new Dictionary<string, MapRVProgress>();
    }
}
