/*
 * Navigation bar that shows a world title and a notification marker. Pressing its arrow buttons
 * raises NavigationButtonClicked with Left or Right. The bar jumps between its starting position
 * and a checkpoint to mark gallery mode.
 */
using System;
using Game.Scripts.Game.CustomViews;
using Infra.AudioManager;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public enum NavigationButtonSign
    {
        Left = -1,
        Right = 1,
    }
    public class WorldNavigationBar : MonoBehaviour, IWorldNavigationBarView, IViewAudioRequester
    {
        [SerializeField]
        private TextMeshProUGUI _worldTitle;

        [SerializeField]
        private GameObject _notifyIndicator;
        
        [Header("Navigation buttons")]
        [SerializeField] private Button _rightNavButton;

        [SerializeField] private Button _leftNavButton;

        [SerializeField] private Transform _checkpoint;
        
        private Vector3 _startNavBarPosition;

        public IViewAudioManager ViewAudioManager { private get; set; }

        public event Action<NavigationButtonSign> NavigationButtonClicked;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public bool IsGallery
        {
            // Gallery mode is read from the transform alone: it is true when the bar sits at the
            // checkpoint, and Unity's Vector3 equality compares the positions approximately.
            get => transform.position == _checkpoint.position;
            // Setting false returns the bar to the position captured in Awake. Before Awake runs,
            // that stored value is still the origin.
            set => transform.position = value ? _checkpoint.position : _startNavBarPosition;
        }

        public string WorldTitle
        {
            get => _worldTitle.text;
            set => _worldTitle.text = value;
        }

        public bool IsVisibleNotifyIndicator
        {
            get => _notifyIndicator.activeInHierarchy;
            set => _notifyIndicator.SetActive(value);
        }

        private void Awake()
        {
            _rightNavButton.onClick.AddListener(OnRightNavButtonClicked);
            _leftNavButton.onClick.AddListener(OnLeftNavButtonClicked);
            // Records the starting world position that IsGallery restores.
            _startNavBarPosition = transform.position;
        }

        private void OnLeftNavButtonClicked()
        {
            // The click sound is skipped when no audio manager has been assigned, but the event is
            // raised either way.
            ViewAudioManager?.PlaySound("ButtonClicked", "", PlayType.OneShot, false);

            NavigationButtonClicked?.Invoke(NavigationButtonSign.Left);
        }

        private void OnRightNavButtonClicked()
        {
            ViewAudioManager?.PlaySound("ButtonClicked", "", PlayType.OneShot, false);

            NavigationButtonClicked?.Invoke(NavigationButtonSign.Right);
        }
    }
}
