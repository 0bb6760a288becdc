/*
 * Debug panel whose buttons each raise a matching event, with a proxy toggle that reports an on or
 * off state together with an IP address. The proxy state is held in _isProxyEnabled and mirrored
 * in the button label. SetProxyIp can seed it, and the proxy button flips it.
 */
using System;
using System.Net;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.GameTopPanel
{
    public class DebugPanelView : MonoBehaviour, IDebugPanelView
    {
        [Header("Buttons:")]
        [SerializeField] private Button _debugButton;
        [SerializeField] private Button _adsButton;
        [SerializeField] private Button _resetButton;
        [SerializeField] private Button _coinsButton;
        [SerializeField] private Button _energyButton;
        [SerializeField] private Button _vipButton;
        [SerializeField] private Button _expButton;
        [SerializeField] private Button _cheatButton;
        [SerializeField] private Button _proxyButton;

        [Header("Texts:")]
        [SerializeField] private TextMeshProUGUI _adsButtonText;
        [SerializeField] private TextMeshProUGUI _proxyButtonText;
        [SerializeField] private TMP_InputField _proxyIpInput;

        [Header("Refs. to objects:")]
        [SerializeField] private GameObject _panel;

        /// <summary>
        /// True when the proxy is considered on; changed only through SetProxyEnabled.
        /// </summary>
        private bool _isProxyEnabled;

        public event Action OnDebugButtonClicked;
        public event Action OnAdsButtonClicked;
        public event Action OnResetButtonClicked;
        public event Action OnCoinsButtonClicked;
        public event Action OnEnergyButtonClicked;
        public event Action OnVipButtonClicked;
        public event Action OnExpButtonClicked;
        public event Action OnCheatButtonClicked;
        public event Action<bool, IPAddress> OnProxyStateChanged;

        public string AdsButtonText
        {
            set => _adsButtonText.text = value;
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            // Showing or hiding the view always collapses the inner panel.
            SetPanelActive(false);
        }

        public void SetPanelActive(bool isActive)
        {
            _panel.SetActive(isActive);
        }

        public void SetProxyIp(string ip)
        {
            _proxyIpInput.text = ip;
            // Non-empty text marks the proxy on; parsing happens only on button press.
            SetProxyEnabled(!string.IsNullOrEmpty(ip));
        }

        private void Awake()
        {
            // Each button forwards its click as its own event; nothing is raised if no one has
            // subscribed.
            _debugButton.onClick.AddListener(() => OnDebugButtonClicked?.Invoke());
            _adsButton.onClick.AddListener(() => OnAdsButtonClicked?.Invoke());
            _resetButton.onClick.AddListener(() => OnResetButtonClicked?.Invoke());
            _coinsButton.onClick.AddListener(() => OnCoinsButtonClicked?.Invoke());
            _energyButton.onClick.AddListener(() => OnEnergyButtonClicked?.Invoke());
            _vipButton.onClick.AddListener(() => OnVipButtonClicked?.Invoke());
            _expButton.onClick.AddListener(() => OnExpButtonClicked?.Invoke());
            _cheatButton.onClick.AddListener(() => OnCheatButtonClicked?.Invoke());
            _proxyButton.onClick.AddListener(HandleProxyButtonClick);
        }

        private void HandleProxyButtonClick()
        {
            // On a failed parse, TryParse leaves ip null.
            var isValidIp = IPAddress.TryParse(_proxyIpInput.text, out var ip);
            // Turning the proxy on needs a valid address; turning it off is always allowed.
            if (!_isProxyEnabled && !isValidIp)
            {
                return;
            }

            SetProxyEnabled(!_isProxyEnabled);
            // Sends the new state; when switching off with unparsable text, IPAddress.None is
            // passed instead of an address.
            OnProxyStateChanged?.Invoke(_isProxyEnabled, ip ?? IPAddress.None);
        }

        private void SetProxyEnabled(bool isEnabled)
        {
            _isProxyEnabled = isEnabled;
            _proxyButtonText.text = isEnabled ? "Proxy On" : "Proxy Off";
        }
    }
}
