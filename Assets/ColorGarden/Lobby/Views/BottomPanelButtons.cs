/*
 * Wires the bottom panel's store, settings and gallery buttons to events, playing a click sound
 * before raising each one. The store event carries a fixed label that identifies the bottom panel
 * as the source.
 */
using System;
using Infra.AudioManager;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views
{
    public class BottomPanelButtons : MonoBehaviour, IBottomPanelButtons
    {
        private const string StoreFrom = "BottomPanel/StoreButtonClicked";

        [Header("Buttons:")]
        [SerializeField]
        private Button _storeButton;

        [SerializeField]
        private Button _settingsButton;

        [SerializeField]
        private Button _galleryButton;

        public IViewAudioManager ViewAudioManager { private get; set; }

        public event Action<string> StoreClicked;

        public event Action SettingsClicked;

        public event Action GalleryClicked;

        private void Awake()
        {
            // The events are read inside the listener lambdas at click time, so handlers
            // subscribed after Awake still fire.
            _storeButton.onClick.AddListener(() => OnButtonClicked(() => StoreClicked?.Invoke(StoreFrom)));
            _settingsButton.onClick.AddListener(() => OnButtonClicked(SettingsClicked));
            _galleryButton.onClick.AddListener(() => OnButtonClicked(GalleryClicked));
        }

        private void OnButtonClicked(Action clicked)
        {
            // The sound is skipped when no audio manager has been assigned, but the event is still
            // raised.
            ViewAudioManager?.PlaySound("ButtonClicked");
            clicked?.Invoke();
        }
    }
}
