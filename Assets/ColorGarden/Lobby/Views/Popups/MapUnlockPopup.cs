/*
 * Popup that shows a world name. Its close button raises Closed and its navigate button raises
 * Submitted; it only forwards the clicks and decides nothing itself.
 */
using System;

using Game.BELBEREL_Engine.Scripts.Common;

using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    public class MapUnlockPopup : MonoBehaviour, IMapUnlockPopup
    {
        [Header("Buttons:")]
	    [SerializeField] private Button _closeButton;
        [SerializeField] private Button _navigateToUnlockMapButton;

        [Header("Texts:")]
	    [SerializeField] private TextMeshProUGUI _worldNameLabel;

        public event Action Closed;
        public event Action Submitted;

        /// <summary>
        /// Reads and writes the label text directly, so no separate copy of the name is kept.
        /// </summary>
        public string WorldNameLabel { get => _worldNameLabel.text; set => _worldNameLabel.text = value; }


        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Listeners are attached once in Awake, so showing and hiding with SetActive does not
        /// duplicate them.
        /// </summary>
        void Awake()
        {
            AddEventHandlersToButtons();
        }

        void AddEventHandlersToButtons()
        {
            _closeButton.onClick.AddListener(PopupOnCloseButtonClicked);
            _navigateToUnlockMapButton.onClick.AddListener(PopupOnNavigateToUnlockMapClicked);
        }

        void PopupOnCloseButtonClicked()
        {
            Closed?.Invoke();
        }

        void PopupOnNavigateToUnlockMapClicked()
        {
            Submitted?.Invoke();
        }
    }
}
