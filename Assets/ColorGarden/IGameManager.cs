/*
 * Game manager contract exposing VIP purchase and star animation events, energy and paid coin
 * state, and a subscription setter.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Meta;
using Infra.AtoB;

namespace ColorGarden
{
    public interface IGameManager
    {
        event Action VipPurchaseCompleted;
        event Action<AtoBDataBase> AnimateStars;

        BlockEnergy GetBlockEnergy();
        PaidCoins GetPaidCoins();
        void SetSubscription(bool isSubscribed);
    }
}
