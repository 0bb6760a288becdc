/*
 * Popup shown when energy runs out. It raises Closed, Submitted for refill and AdRewardSubmitted
 * to whoever listens. The rewarded-video label counts down to the next allowed energy video for
 * the last unlocked map, and once that time has passed it shows "Get N pack" using AddEnergyPerRV
 * from the injected config. Every frame the timer text is copied from the TopPanelView singleton.
 * A switch button flips the global notify-me flag and swaps its sprite to match.
 */
using System;
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.Data;
using Game.Scripts.UI.GameTopPanel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace ColorGarden.Lobby.Views.Popups
{
    public class OutOfEnergyPopup : MonoBehaviour, IOutOfEnergyPopup
    {
        private const string RewardRVTxtFormat = "Get {0} pack";

        /// <summary>
        /// Zenject field injection; the config must be injected before Awake, because
        /// InitRewardRvText reads it there.
        /// </summary>
        [Inject]
        private GameResourcesConfig _resourcesConfig;

        #region Fields

        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _refillButton;

        [SerializeField]
        private Button _getRewardButton;

        [SerializeField]
        private Button _switchButton;

        [Header("Texts:")]
        [SerializeField]
        private TextMeshProUGUI _timerValue;

        [SerializeField]
        private TextMeshProUGUI _rewardRVLabel;

        [Header("Sprites:")]
        [SerializeField]
        private Sprite[] _onOffSprites;

        #endregion

        #region Events

        public event Action Closed;

        public event Action Submitted;

        public event Action AdRewardSubmitted;

        #endregion


        #region Properties

        public bool IsInteractableADsRewardButton
        {
            set => _getRewardButton.interactable = value;
        }

        private string LastUnlockedMapID => GameLogic.instance.GameModel.LastUnlockedMapDescription.id;

        #endregion

        #region MonoBehaviour methods

        private void Awake()
        {
            InitRewardRvText();
            InitButtons();
        }
        private void OnEnable()
        {
            // Each time the popup is shown, the switch sprite is matched to the stored flag.
            HandleSwitch(GameManager.instance.GetIsNotifyMe());
            IsInteractableADsRewardButton = GameManager.instance.IsEnergyRVAvailable(LastUnlockedMapID);
        }

        private void InitButtons()
        {
            _closeButton.onClick.AddListener(HandleCloseButtonClick);
            _refillButton.onClick.AddListener(HandleRefillButtonClick);
            _getRewardButton.onClick.AddListener(HandleGetRewardButtonClick);

            _switchButton.onClick.AddListener(ToggleIsNotification);
        }

        private void Update()
        {
            // The text is copied from the TopPanelView singleton every frame, so the popup shows
            // the same value as the top panel.
            _timerValue.text = TopPanelView.instance.BlockBoxTimerValue;
        }

        private void FixedUpdate()
        {
            // While the next allowed energy video is in the future, the label shows the time left
            // until then.
            if (GameManager.instance.GetNextRVEnergyDate(LastUnlockedMapID) > DateTime.Now)
            {
                var timeWhenCanRV = GameManager.instance.GetNextRVEnergyDate(LastUnlockedMapID) - DateTime.Now;
                _rewardRVLabel.text = TimeSpanUtil.GetFormattedTime(timeWhenCanRV);
            }
            else
            {
                // The reset runs once after the countdown ends; after that the label already
                // equals the reward text, for example "Get 3 pack".
                if (!_rewardRVLabel.text.Equals(string.Format(RewardRVTxtFormat,
                        _resourcesConfig.AddEnergyPerRV)))
                {
                    InitRewardRvText();
                    IsInteractableADsRewardButton = GameManager.instance.IsEnergyRVAvailable(LastUnlockedMapID);
                }
            }
        }

        #endregion

        #region Private methods

        private void InitRewardRvText()
        {
            _rewardRVLabel.text = string.Format(RewardRVTxtFormat, _resourcesConfig.AddEnergyPerRV);
        }

        /// <summary>
        /// Flips the stored flag, for example from on to off, which shows sprite 1 and stores
        /// false.
        /// </summary>
        private void ToggleIsNotification() => HandleSwitch(!GameManager.instance.GetIsNotifyMe());

        private void HandleSwitch(bool isOnNotifications)
        {
            _switchButton.image.sprite = isOnNotifications ? _onOffSprites[0] : _onOffSprites[1];
            GameManager.instance.UpdateIsNotifyMe(isOnNotifications);
        }

        #endregion

        #region Event handlers

        private void HandleGetRewardButtonClick()
        {
            // The button is disabled at once so a second click cannot raise the event again before
            // the button is re-enabled.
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
