/*
 * Plays the "ButtonClicked" sound once through the serialized audio link each time the Button on
 * the same object is clicked. The listener is added in Awake and removed in OnDestroy.
 */
using Infra.AudioManager;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden
{
    [RequireComponent(typeof(Button))]
    public class ButtonSound: MonoBehaviour
    {
        [SerializeField] private ViewAudioLink _viewAudioLink;
        private Button _button;

        private void Awake()
        {
            _button = GetComponent<Button>();
            // This listener is removed in OnDestroy, so each Awake and OnDestroy pair adds one
            // listener and then takes it away again.
            _button.onClick.AddListener(OnClicked);
        }

        void OnClicked()
        {
            _viewAudioLink.ViewAudioManager.PlaySound("ButtonClicked", "", PlayType.OneShot);
        }

        private void OnDestroy()
        {
            if (_button != null)
            {
                _button.onClick.RemoveListener(OnClicked);
            }
        }
    }
}
