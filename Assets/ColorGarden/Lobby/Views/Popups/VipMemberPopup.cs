/*
 * Popup for VIP members whose close and "let's color" buttons raise Closed and Submitted, showing
 * or hiding itself by switching its GameObject on or off.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    public class VipMemberPopup : MonoBehaviour, IVipMemberPopup
    {
        #region Fields

        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _letsColorButton;

        #endregion

        #region Events

        public event Action Closed;

        public event Action Submitted;

        #endregion

        #region MonoBehaviour methods

        private void Awake()
        {
            // Listeners are added once in Awake, so activating the popup repeatedly does not add
            // duplicate handlers.
            InitButtons();
        }

        public void SetActive(bool isActive) =>
            gameObject.SetActive(isActive);

        #endregion

        #region Private methods

        private void InitButtons()
        {
            _closeButton.onClick.AddListener(HandleCloseButtonClick);
            _letsColorButton.onClick.AddListener(HandleLetsColorButtonClick);
        }
        #endregion
        #region Private handlers
        private void HandleLetsColorButtonClick() => Submitted?.Invoke();

        private void HandleCloseButtonClick() => Closed?.Invoke();

        #endregion
    }
}
