using System;
using ColorGarden.TileBuilder;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class ShareButton : MonoBehaviour, IShareTileButton
    {
        private const float AppearDuration = 0.3f;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private TextMeshProUGUI _rewardLabel;

        public event Action Clicked;

        public long ShareReward
        {
            set
            {
                _rewardLabel.text = "+" + value;
                _rewardLabel.gameObject.SetActive(value > 0);
            }
        }

        public bool IsInteractable
        {
            set => _button.interactable = value;
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetActiveAnimated(bool value)
        {
            gameObject.SetActive(value);
            if (value)
            {
                transform.localScale = Vector3.zero;
                LeanTween.scale(gameObject, Vector3.one, AppearDuration).setEaseOutCirc();
            }
        }

        private void Awake()
        {
            _button.onClick.AddListener(() => Clicked?.Invoke());
        }
    }
}
