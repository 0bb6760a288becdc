/*
 * Popup with three choices for a harvested coin amount: close, plain collect, or watch a rewarded
 * IronSource video to raise OnSubmittedWithAd. On iPhone a reward only sets a flag, and the event
 * fires when the ad closes. On other platforms it fires as soon as the reward arrives. The reward
 * handler is attached on each click and detaches itself after one reward.
 */
using Game.BELBEREL_Engine.Scripts.Common;

using System;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    public class CollectHarvestingPopup : MonoBehaviour, ICollectHarvestingPopup
    {
        [Header("Buttons:")]
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _collectButton;
        [SerializeField] private Button _watchAdAndMultiplyButton;

        [Header("Texts:")]
        [SerializeField] private TextMeshProUGUI _coinsAmountText;
        double _harvestingAmount;
        bool _rewarded;

        public event Action Closed;
        public event Action Submitted;
        public event Action OnSubmittedWithAd;

        void Awake()
        {
            AddEventHandlersToButtons();
            // Only iPhone listens for the ad closing, because only there is the reward held until
            // then. OnDestroy removes both handlers on every platform.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        }

        void OnDestroy()
        {
            IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        }

        public GameObject GetPopupView => gameObject;

        public void InitHarvestingAmount(double value)
        {
            _harvestingAmount = value; 
            // N1 shows one decimal with group separators, so 1234.56 displays as 1,234.6 under an
            // English culture.
            _coinsAmountText.text = _harvestingAmount.ToString("N1");
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        private void AddEventHandlersToButtons()
        {
            _closeButton.onClick.AddListener(PopupOnCloseButtonClicked);
            _collectButton.onClick.AddListener(PopupOnSubmitButtonClicked);
            _watchAdAndMultiplyButton.onClick.AddListener(PopupOnRewardButtonClick);
        }

        /// <summary>
        /// Fires OnSubmittedWithAd only if a reward arrived during this ad. It then clears the
        /// flag, so a later ad closed without a reward does not fire it.
        /// </summary>
        void RewardedVideoAdClosedEvent()
        {
            if (_rewarded)
                OnSubmittedWithAd?.Invoke();
            _rewarded = false;
        }

        void RewardedVideoAdRewardedEvent(IronSourcePlacement value)
        {
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                _rewarded = true;
            else
                OnSubmittedWithAd?.Invoke();
        }

        void PopupOnRewardButtonClick()
        {
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                // Removing before adding keeps exactly one subscription even after repeated
                // clicks, so one reward triggers one callback.
                IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
                IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
                IronSource.Agent.showRewardedVideo();
            }
            else
                _watchAdAndMultiplyButton.enabled = false;
        }

        private void PopupOnSubmitButtonClicked()
        {
            Submitted?.Invoke();
        }

        private void PopupOnCloseButtonClicked()
        {
            Closed?.Invoke();
        }
    }
}
