/*
 * Shows and hides a UI object either instantly or with a scale tween from or to zero. SetActive is
 * the instant form and SetActiveAnimated the animated one.
 */
using System.Collections;
using UnityEngine;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class UIAppearance : MonoBehaviour
    {
        [SerializeField]
        private float _duration = 0.3f;

        public void SetActive(bool value)
        {
            Show(value, false);
        }

        public void SetActiveAnimated(bool value)
        {
            Show(value);
        }

        public void Show(bool show, bool animated = true)
        {
            // Cancelling pending tweens and the deactivate coroutine keeps an earlier hide from
            // switching off an object that is being shown again.
            StopAllCoroutines();
            LeanTween.cancel(gameObject);

            if (show)
            {
                gameObject.SetActive(true);
                transform.localScale = animated ? Vector3.zero : Vector3.one;
                if (animated)
                {
                    LeanTween.scale(gameObject, Vector3.one, _duration).setEaseOutCirc();
                }

                return;
            }

            // Coroutines cannot run on an inactive object, so an already hidden object is just
            // deactivated.
            if (animated && gameObject.activeInHierarchy)
            {
                LeanTween.scale(gameObject, Vector3.zero, _duration).setEaseInCirc();
                StartCoroutine(DeactivateAfterAnimation());
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private IEnumerator DeactivateAfterAnimation()
        {
            yield return new WaitForSecondsRealtime(_duration);

            gameObject.SetActive(false);
        }
    }
}
