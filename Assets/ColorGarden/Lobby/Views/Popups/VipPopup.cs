/*
 * VIP subscription offer view. At Awake it fills the benefit labels from VipSubscriptionConfig,
 * hides the restore label on Android, and wires the buttons. Every button plays a click sound
 * through an optional audio manager that a requester assigns. Close also raises Closed, subscribe
 * buys the first store product whose RewardType is Vip, and trial only plays the sound.
 */
using System;
using System.Linq;
using Game.BELBEREL_Engine.Scripts.Common;
using Infra.AudioManager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace ColorGarden.Lobby.Views.Popups
{
    public class VipPopup : MonoBehaviour, IVipPopupView, IViewAudioRequester
    {
        /// <summary>
        /// Null until assigned through ViewAudioManager; each use goes through ?., so clicks before
        /// assignment play no sound.
        /// </summary>
        private IViewAudioManager _viewAudioManager;
        
        public IViewAudioManager ViewAudioManager
        {
            set => _viewAudioManager = value;
        }
        
        #region Fields

        [Header("Configurations")]
        [SerializeField]
        private VipSubscriptionConfig _vipSubscriptionConfig;

        [Inject] private PurchaseStoreConfig _purchaseStoreConfig;

        [SerializeField]
        private Color _gradient;

        [Header("Buttons")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _trialButton;

        [SerializeField]
        private Button _subscribeButton;

        [Header("Labels")]
        [SerializeField]
        private TextMeshProUGUI _packsInstantlyLabel;

        [SerializeField]
        private TextMeshProUGUI _packsPerDayLabel;

        [SerializeField]
        private TextMeshProUGUI _coinsPerMinBoostLabel;

        [SerializeField]
        private TextMeshProUGUI _restoreLabel;

        #endregion

        #region Events

        public event Action Closed;

        #endregion

        public Color Gradient => _gradient;

        #region MonoBehaviour methods

        public void SetActive(bool isActive) =>
            gameObject.SetActive(isActive);

        private void Awake()
        {
            _packsInstantlyLabel.text =
                string.Format($"{_vipSubscriptionConfig.EnergyInstantly} packs instantly");
            // The percentage is 100 divided by the multiplier, so a multiplier of 2 gives "50%
            // More packs per day".
            _packsPerDayLabel.text =
                string.Format(
                    $"{100 / _vipSubscriptionConfig.VipEnergyPerDurationMultiplier}% More packs per day");

            // The multiplier is turned into a whole percent gain: 1.25 rounds to 125, minus 100
            // gives "25% More coins per hour".
            _coinsPerMinBoostLabel.text =
                string.Format(
                    $"{Mathf.Round(_vipSubscriptionConfig.BoostCoinsPerMinMultiplier * 100) - 100}% More coins per hour");

            // The restore label is hidden only on Android; on other platforms it stays visible.
            if (Application.platform == RuntimePlatform.Android)
            {
                _restoreLabel.gameObject.SetActive(false);
            }

            _closeButton.onClick.AddListener(VipPopupOnClosed);
            _trialButton.onClick.AddListener(() => 
            {
                _viewAudioManager?.PlaySound("ButtonClicked", "", PlayType.Play, false);
            });
            _subscribeButton.onClick.AddListener(() => 
                {
                    _viewAudioManager?.PlaySound("ButtonClicked", "", PlayType.Play, false);
                    // First throws InvalidOperationException if no configured product has
                    // RewardType.Vip, and the injected config must be set before any click.
                    PurchaseStore.Buy(_purchaseStoreConfig.Products.First(p => p.RewardType == RewardType.Vip));
                });
        }

        #endregion

        #region Private methods

        private void VipPopupOnClosed()
        {
            _viewAudioManager?.PlaySound("ButtonClicked", "", PlayType.Play, false);
            Closed?.Invoke();
        }
        
        #endregion
    }
}
