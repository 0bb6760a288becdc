/*
 * Base popup view that turns close and submit button clicks into Closed and Submitted events, and
 * shows or hides itself by switching its GameObject on or off.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    /// <summary>
    /// View that should be used as foundation for all other popup views.
    /// </summary>
    public class Popup : MonoBehaviour, IPopup
    {
        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _submitButton;

        public event Action Closed;

        public event Action Submitted;

        public void SetActive(bool isActive) =>
            gameObject.SetActive(isActive);

        #region MonoBehaviour methods

        /// <summary>
        /// Virtual so subclasses can extend it; an override that skips base.Awake() leaves both
        /// buttons without listeners.
        /// </summary>
        protected virtual void Awake() => Initialize();

        #endregion

        #region Private methods

        private void Initialize()
        {
            InitializeButtons();
        }

        private void InitializeButtons()
        {
            _closeButton?.onClick.AddListener(PopupOnCloseButtonClicked);
            _submitButton?.onClick.AddListener(PopupOnSubmitButtonClicked);
        }

        private void PopupOnCloseButtonClicked()
        {
            Closed?.Invoke();
        }

        private void PopupOnSubmitButtonClicked()
        {
            Submitted?.Invoke();
        }

        #endregion
       
    }
}
