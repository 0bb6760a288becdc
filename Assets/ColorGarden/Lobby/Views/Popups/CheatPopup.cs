/*
 * Popup with numeric input fields and close and submit buttons that only raise Closed and
 * Submitted. Each property parses its field's text at the moment it is read, and nothing is
 * cached, so values always reflect the current input.
 */
using System;

using Game.BELBEREL_Engine.Scripts.Common;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
	public class CheatPopup : MonoBehaviour, ICheatPopup
	{
		[Header("Buttons:")]
		[SerializeField] private Button _closeButton;
		[SerializeField] private Button _submitButton;

		[Header("Texts:")]
		[SerializeField] private TMP_InputField _respawnTI;
		[SerializeField] private TMP_InputField _energyRewardTI;
		[SerializeField] private TMP_InputField _energyCapTI;
		[SerializeField] private TMP_InputField _initHarvestingPerMinTI;
		[SerializeField] private TMP_InputField _harvestingPerStarTI;
		[SerializeField] private TMP_InputField _harvestingOfflineRateTi;
		[SerializeField] private TMP_InputField _harvestingUpdateUITI;
		[SerializeField] private TMP_InputField _harvestingPerDayPeriod;
		[SerializeField] private TMP_InputField _startNewUserCoinsTI;

		public event Action Closed;
		public event Action Submitted;

		public GameObject GetPopupView => gameObject;

		/// <summary>
		/// Divides the entered value by 60, so typing 90 yields 1.5. Float parsing follows the
		/// device's current culture for the decimal separator.
		/// </summary>
		public float EnergyRespawnTime => float.Parse(_respawnTI.text) / 60;
		/// <summary>
		/// Each int property needs whole-number text, and empty or non-numeric input makes
		/// int.Parse throw a FormatException when the property is read.
		/// </summary>
		public int EnergyRewardCount => int.Parse(_energyRewardTI.text);
		public int EnergyCap => int.Parse(_energyCapTI.text);
		public int InitHarvestingPerMin => int.Parse(_initHarvestingPerMinTI.text);
		public int HarvestingPerStar => int.Parse(_harvestingPerStarTI.text);
		public float HarvestingOfflineRate => float.Parse(_harvestingOfflineRateTi.text);
		public float HarvestingRewardPeriod => float.Parse(_harvestingPerDayPeriod.text);
		public float HarvestingUpdateUI => float.Parse(_harvestingUpdateUITI.text);
		public int StartNewUserCoins => int.Parse(_startNewUserCoinsTI.text);
		
		/// <summary>
		/// Button listeners are attached once when the object awakes, so toggling it with SetActive
		/// does not add duplicates.
		/// </summary>
		private void Awake()
		{
			_closeButton.onClick.AddListener(CheatPopupOnCloseButtonClicked);
			_submitButton.onClick.AddListener(CheatPopupOnSubmitButtonClicked);
		}

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}

		private void CheatPopupOnSubmitButtonClicked()
		{
			Submitted?.Invoke();
		}

		private void CheatPopupOnCloseButtonClicked()
		{
			Closed?.Invoke();
		}
	}
}
