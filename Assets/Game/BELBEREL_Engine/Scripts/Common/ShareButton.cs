/*
 * Share button that raises Clicked on press and shows the share reward as a plus-prefixed label.
 */
using System;
using ColorGarden.TileBuilder;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class ShareButton : UIAppearance, IShareTileButton
    {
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
                // The label text is always set, but it is shown only for a positive reward; 0
                // hides it.
                _rewardLabel.gameObject.SetActive(value > 0);
            }
        }

        public bool IsInteractable
        {
            set => _button.interactable = value;
        }

        private void Awake()
        {
            _button.onClick.AddListener(() => Clicked?.Invoke());
        }
    }
}
