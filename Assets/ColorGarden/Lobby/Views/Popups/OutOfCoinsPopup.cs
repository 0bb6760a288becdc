/*
 * Popup shown when coins run out. It raises Closed, Submitted for refill and AdRewardSubmitted to
 * whoever listens. The rewarded-video label counts down to the next allowed coins video for the
 * last unlocked map, and once that time has passed it shows "Free N coins" from that map's
 * CoinsRvSystem. The GameLogic and GameManager singletons are read on every access, so both must
 * exist whenever Awake, OnEnable or FixedUpdate runs.
 */
using System;
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Game.RVSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    public class OutOfCoinsPopup : MonoBehaviour, IOutOfCoinsPopup
    {
        private const string RewardRVTxtFormat = "Free {0} coins";

        #region Fields

        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _refillButton;

        [SerializeField]
        private Button _getADsRewardButton;

        [Header("Texts:")]
        [SerializeField]
        private TextMeshProUGUI _rewardRVLabel;

        #endregion

        #region Events

        public event Action Closed;

        public event Action Submitted;

        public event Action AdRewardSubmitted;

        #endregion


        #region Properties

        public bool IsInteractableADsRewardButton
        {
            set => _getADsRewardButton.interactable = value;
        }

        /// <summary>
        /// Read again on every access rather than cached, so the timer follows whichever map is
        /// last unlocked at that moment.
        /// </summary>
        private string LastUnlockedMapID => GameLogic.instance.GameModel.LastUnlockedMapDescription.id;

        private CoinsRVSystem CoinsRvSystem =>
            GameLogic.instance.GameModel.LastUnlockedMapData.CoinsRvSystem;

        #endregion

        #region MonoBehaviour methods

        private void Awake()
        {
            InitRewardRvText();
            InitButtons();
        }

        private void OnEnable()
        {
            // Writes the stored notify-me flag back unchanged; this popup has no switch button of
            // its own.
            HandleSwitch(GameManager.instance.GetIsNotifyMe());
            // Button availability is checked again each time the popup is shown.
            IsInteractableADsRewardButton = GameManager.instance.IsCoinsRVAvailable(LastUnlockedMapID);
        }

        private void FixedUpdate()
        {
            // While the next allowed date is in the future, the label shows the remaining time,
            // for example a date 90 seconds ahead formats a 90-second span.
            if (GameManager.instance.GetNextRVCoinsDate(LastUnlockedMapID) > DateTime.Now)
            {
                var timeWhenCanRV = GameManager.instance.GetNextRVCoinsDate(LastUnlockedMapID) - DateTime.Now;
                _rewardRVLabel.text = TimeSpanUtil.GetFormattedTime(timeWhenCanRV);
            }
            else
            {
                // After the countdown ends, the text is reset only while it differs from the
                // reward text. For example, once it reads "Free 50 coins" the reset and the
                // availability check stop repeating.
                if (!_rewardRVLabel.text.Equals(string.Format(RewardRVTxtFormat,
                        CoinsRvSystem.CoinsRVAmount)))
                {
                    InitRewardRvText();
                    IsInteractableADsRewardButton = GameManager.instance.IsCoinsRVAvailable(LastUnlockedMapID);
                }
            }
        }

        #endregion

        #region Private methods

        private void InitRewardRvText()
        {
            _rewardRVLabel.text = string.Format(RewardRVTxtFormat, CoinsRvSystem.CoinsRVAmount);
        }

        private void InitButtons()
        {
            _closeButton.onClick.AddListener(HandleCloseButtonClick);
            _refillButton.onClick.AddListener(HandleRefillButtonClick);
            _getADsRewardButton.onClick.AddListener(HandleGetRewardButtonClick);
        }

        private void HandleSwitch(bool isOnNotifications)
        {
            GameManager.instance.UpdateIsNotifyMe(isOnNotifications);
        }

        #endregion

        #region Event handlers

        private void HandleGetRewardButtonClick()
        {
            // The button is disabled at once so extra clicks cannot raise the event again before
            // OnEnable or the end of the timer re-enables it.
            IsInteractableADsRewardButton = false;
            AdRewardSubmitted?.Invoke();
        }

        private void HandleRefillButtonClick()
        {
            Submitted?.Invoke();
        }

        private void HandleCloseButtonClick()
        {
            Closed?.Invoke();
        }

        public void SetActive(bool isActive) =>
            gameObject.SetActive(isActive);

        #endregion
    }
}
