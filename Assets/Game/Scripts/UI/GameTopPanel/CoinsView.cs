/*
 * Top-panel coin display that formats the spendable amount with group separators and no decimals,
 * and forwards its two buttons as events. Each frame it refreshes the harvest label from
 * EconomyController.
 */
using System;
using Game.Scripts.Game;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.Scripts.UI.GameTopPanel
{
    public class CoinsView : MonoBehaviour, ICoinsView
    {
        [Inject] private EconomyController _economyController;

        [Header("Buttons:")]
        [SerializeField]
        private Button _addCoinsButton;

        [SerializeField]
        private Button _collectButton;

        [Header("Texts:")]
        [SerializeField]
        private TextMeshProUGUI _coinsText;

        [SerializeField]
        private TextMeshProUGUI _harvestText;

        public event Action AddMoreCoinsClicked;

        public event Action CollectHarvestedCoinsClicked;

        public double Amount
        {
            set => _coinsText.text = value.ToString("N0");
        }

        private void Awake()
        {
            _addCoinsButton.onClick.AddListener(HandleAddCoinsButtonClick);
            _collectButton.onClick.AddListener(HandleCollectButtonClick);
        }

        private void Update()
        {
            // Shows the plain pool without the ad multiplier. Reading does not accrue time, so the
            // label moves only when the pool itself is updated.
            _harvestText.text = "+" + _economyController.GetHarvestedCoinsAmountPerPeriod(false).ToString("N0");
        }

        private void HandleAddCoinsButtonClick()
        {
            AddMoreCoinsClicked?.Invoke();
        }

        private void HandleCollectButtonClick()
        {
            CollectHarvestedCoinsClicked?.Invoke();
        }
    }
}
