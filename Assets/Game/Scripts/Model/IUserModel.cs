/*
 * User contract for stars, VIP state and a stars-changed notification.
 */
using System;

namespace Game.Scripts.Model
{
    public interface IUserModel
    {
        event Action StarsChanged;

        bool IsVIPSubscribed { get; }
        int StarsCollected { get; }

        void AddStars(int stars);
    }
}
