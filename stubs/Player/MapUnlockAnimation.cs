// The player's stand-in for MapUnlockAnimatedPopup's animation clip: a trigger on its Animator starts the clip,
// whose events call HandleStartAnimation at once and HandleMapUnlockAnimationCompleted at its end.
using ColorGarden.Lobby.Views.Popups;
using UnityEngine;

namespace Player
{
    public class MapUnlockAnimation : MonoBehaviour
    {
        /// <summary>
        /// Fixed clip length; a new trigger restarts the clip and calls HandleStartAnimation again.
        /// </summary>
        private const float Duration = 1.5f;

        private MapUnlockAnimatedPopup _popup;
        private Animator _animator;
        private float _endTime = -1;

        private void Awake()
        {
            _popup = GetComponent<MapUnlockAnimatedPopup>();
            _animator = GetComponentInChildren<Animator>(true);
        }

        private void Update()
        {
            if (_animator.Triggers.Count > 0)
            {
                _animator.Triggers.Clear();
                _endTime = Time.time + Duration;
                _popup.HandleStartAnimation();
            }
            else if (_endTime >= 0 && Time.time >= _endTime)
            {
                _endTime = -1;
                _popup.HandleMapUnlockAnimationCompleted();
            }
        }
    }
}
