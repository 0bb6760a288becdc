/*
 * Reads stars and VIP state straight from saved progress on each access. AddStars adds, saves,
 * then raises StarsChanged so listeners see the stored value.
 */
using System;
using ColorGarden;

namespace Game.Scripts.Model
{
    public class UserModel : IUserModel
    {
        public event Action StarsChanged;

        public bool IsVIPSubscribed => PlayerProgression.GetPlayerProgress().IsSubscribed;
        public int StarsCollected => PlayerProgression.GetPlayerProgress().StarsCollected;

        public void AddStars(int stars)
        {
            PlayerProgression.GetPlayerProgress().StarsCollected += stars;
            PlayerProgression.SavePlayerProgress();
            StarsChanged?.Invoke();
        }
    }
}
