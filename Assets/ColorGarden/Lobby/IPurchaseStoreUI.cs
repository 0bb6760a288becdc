/*
 * Store UI contract: open with a trigger label, and report closing and purchases with reward type
 * and amount.
 */
using System;
using Infra.AudioManager;

namespace ColorGarden.Lobby
{
    public interface IPurchaseStoreUI : IViewAudioRequester
    {
        event Action Closed;

        event Action<RewardType, long> Purchased;

        void Open(string triggeredBy);
    }
}
