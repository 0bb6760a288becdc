/*
 * Lock overlay for a map that shows the required star count in its label and can switch its own
 * GameObject on or off.
 */
using TMPro;
using UnityEngine;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class LockMapView : MonoBehaviour, IView
    {
        [SerializeField]
        private TextMeshProUGUI _starsAmount;

        public readonly string StarsAmountFormat = "{0}";

        public void SetStarsAmount(int availableStars, int requiredStars)
        {
            _starsAmount.text = string.Format(StarsAmountFormat, requiredStars);
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
