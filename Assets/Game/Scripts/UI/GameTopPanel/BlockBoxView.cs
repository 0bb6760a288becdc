/*
 * Top-panel view for energy packs: writes the amount and the refill timer text to labels, and
 * raises AddMoreCoinsClicked when the add-packs button is pressed.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.GameTopPanel
{
    public class BlockBoxView : MonoBehaviour, IBlockBoxView
    {
        [Header("Buttons:")]
        [SerializeField]
        private Button _addPacksButton;

        [Header("Texts:")]
        [SerializeField]
        private TextMeshProUGUI _packsText;

        [SerializeField]
        private TextMeshProUGUI _timerText;

        public event Action AddMoreCoinsClicked;

        public string TimeValue
        {
            get => _timerText.text;
            set => _timerText.text = value;
        }

        public int BlockEnergyAmount
        {
            set => _packsText.text = value.ToString();
        }

        private void Awake()
        {
            // The listener is registered in Awake, so it is wired once per instance.
            _addPacksButton.onClick.AddListener(HandleAddPacksButtonClick);
        }

        private void HandleAddPacksButtonClick()
        {
            AddMoreCoinsClicked?.Invoke();
        }
    }
}
