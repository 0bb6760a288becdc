/*
 * Punch effect for a transform. Hit jumps the scale to hitSize times the scale recorded in Awake,
 * then tweens it back over animationTime using either the custom curve or an ease-out sine.
 */
using UnityEngine;

namespace Assets.Game.Scripts.UI
{
    public class HitScaler : MonoBehaviour
    {
        [SerializeField]
        private float animationTime = 0.1f;

        [SerializeField]
        private float hitSize = 1.1f;
        
        private Vector3 baseScale;

        [SerializeField]
        private AnimationCurve customCurve;

        [SerializeField]
        private bool useCustomCurve;

        private AnimationCurve curve;

        private void Awake()
        {
            baseScale = transform.localScale;
        }

        public void Hit(float force = 1)
        {
            // Each hit cancels the running tween and restarts from the recorded base, so rapid
            // hits never compound: a base of 2 with hitSize 1.1 always peaks at 2.2.
            LeanTween.cancel(gameObject);
            transform.localScale = baseScale * hitSize;

            if (useCustomCurve)
            {
                LeanTween.scale(gameObject, baseScale, animationTime).setEase(customCurve);
            }
            else
            {
                LeanTween.scale(gameObject, baseScale, animationTime).setEase(LeanTweenType.easeOutSine);
            }
        }
    }
}
