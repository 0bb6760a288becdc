/*
 * Loading screen view that sets its label on Awake and reports IsShown from activeSelf, so an
 * inactive parent does not make it false.
 */
using Game.BELBEREL_Engine.Scripts.Common;
using TMPro;
using UnityEngine;

namespace ColorGarden
{
    public class LoadingScreenView : UIAppearance, ILoadingScreenView
    {
        [SerializeField]
        private TextMeshProUGUI _loadingText;

        public bool IsShown => gameObject.activeSelf;

        private void Awake()
        {
            _loadingText.text = "Loading...";
        }
    }
}
