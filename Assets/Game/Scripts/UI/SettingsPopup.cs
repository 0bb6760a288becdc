/*
 * Settings popup that also hosts a rate-us panel. Awake wires the close and later buttons to
 * Close, and wires the rate button to open the serialized store URL and then close.
 * ShowRateUsPopup activates the popup before its panel, and Close hides both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    public class SettingsPopup : MonoBehaviour, ISettingsPopup
    {
        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _rateButton;

        [SerializeField]
        private Button _laterButton;

        [Header("Refs. to objects:")]
        [SerializeField]
        private GameObject _rateUsPanel;

        /// <summary>
        /// The inspector value replaces this default.
        /// </summary>
        [SerializeField]
        private string _storeUrl = "market://details?id=com.jellybtn.colorgarden";

        public bool IsActive
        {
            get => gameObject.activeSelf;
            set => gameObject.SetActive(value);
        }

        /// <summary>
        /// The panel is hidden as well, so the next plain show through IsActive does not reopen it.
        /// </summary>
        public void Close()
        {
            _rateUsPanel.SetActive(false);
            IsActive = false;
        }

        public void ShowRateUsPopup()
        {
            IsActive = true;
            _rateUsPanel.SetActive(true);
        }

        private void Awake()
        {
            _closeButton.onClick.AddListener(Close);
            _laterButton.onClick.AddListener(Close);
            _rateButton.onClick.AddListener(HandleRateButtonClick);
            // Starts hidden, so that activating the popup through IsActive shows only the settings
            // content.
            _rateUsPanel.SetActive(false);
        }

        private void HandleRateButtonClick()
        {
            Application.OpenURL(_storeUrl);
            Close();
        }
    }
}
