/*
 * Popup that shows a coin amount. It exposes the amount's transform and canvas through Point as a
 * BesierPointInput, which is built in Awake after the base Popup's setup.
 */
using Infra.AtoB;

using Game.Scripts.UI;
using TMPro;

using UnityEngine;

namespace ColorGarden.Lobby.Views.Popups
{
	public class CollectCoinsFromRVPopup : Popup, ICollectItemsFromRVPopup, IBesierPointable
	{
		[Header("Amount:")]
		[SerializeField] private Transform _amountTransform;
		[SerializeField] private TextMeshProUGUI _amountText;

		[Header("Refs. to objects:")]
		[SerializeField] private Canvas _canvas;

		public BesierPointInput Point { get; private set; }
		/// <summary>
		/// Writes the given text unchanged, unlike the energy popup's formatted version.
		/// </summary>
		public string Amount { set => _amountText.text = value; }

		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}

		private void Initialize()
		{
			Point = new BesierPointInput
			{
				Point = _amountTransform,
				Canvas = _canvas
			};
		}
	}
}
