/*
 * Holds small result and data types for lobby controllers: a popup outcome flag, a lobby outcome
 * that is either a reload or a tile choice, and the per-purchase counters used by the top-panel
 * reward animation.
 */
using Infra.Controllers.Core;
using UnityEngine;

namespace ColorGarden.Lobby.Controllers.Results
{
    public class PopupControllerResult : ControllerResultBase
    {
        public bool Submitted { get; }

        public PopupControllerResult(ControllerBase controller, bool submitted) : base(controller)
        {
            Submitted = submitted;
        }
    }

    public class LobbyResult
    {
        public bool Reload { get; }
        public Vector2Int Coords { get; }
        public bool SpendEnergy { get;}
        public LobbyResult(Vector2Int coords, bool spendEnergy)
        {
            Coords = coords;
            SpendEnergy = spendEnergy;
        }

        /// <summary>
        /// With this constructor Coords stays (0,0) and SpendEnergy stays false.
        /// </summary>
        public LobbyResult(bool reload)
        {
            Reload = reload;
        }
    }

    public class PurchasedAnimationInfo
    {
        public int ReachedRewardsCount = 0;
        public RewardType CurrentPurchaseType;
        public long RewardAmount;
        public int ParticlesCount = 15;
    }
}
