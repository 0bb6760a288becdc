/*
 * Popup that plays an unlock animation with a tagged sound. When told the animation has finished,
 * it hides itself and raises Closed. The audio manager must be assigned through ViewAudioManager
 * before PlayOpenAnimation or SetActive(false) runs, because both use it directly.
 */
using System;

using Game.BELBEREL_Engine.Scripts.Common;

using Infra.AudioManager;

using TMPro;

using UnityEngine;

namespace ColorGarden.Lobby.Views.Popups
{
	public class MapUnlockAnimatedPopup : MonoBehaviour, IMapUnlockAnimatedPopup, IViewAudioRequester
	{
		private const string SoundTag = "BoardUnlock";
		private const string OpenPopupAnimationTrigger = "OpenLock";

		private IViewAudioManager _viewAudioManager;

		[Header("Animators:")]
		[SerializeField] private Animator _animator;

		[Header("Texts:")]
		[SerializeField] private TextMeshProUGUI _starsAmount;

		public event Action Closed;
		public event Action Submitted;
		public event Action AnimationStarted;

		public IViewAudioManager ViewAudioManager { set => _viewAudioManager = value; }
		
		public string StarsAmount { set => _starsAmount.text = value; }

		public void PlayOpenAnimation()
		{
			_animator.SetTrigger(OpenPopupAnimationTrigger);

			var soundName = $"NewBoardUnlock_{UnityEngine.Random.Range(0, 1)}";
			_viewAudioManager.PlaySound(soundName, SoundTag, PlayType.PartSound, false);
		}

		/// <summary>
		/// Hides first, which also stops the tagged sounds, then raises Closed.
		/// HandleStartAnimation only forwards AnimationStarted.
		/// </summary>
		public void HandleMapUnlockAnimationCompleted()
		{
			SetActive(false);
			Closed?.Invoke();
		}

		public void HandleStartAnimation()
		{
			AnimationStarted?.Invoke();
		}

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);

			// Stopping by SoundTag ends the unlock sound when the popup is hidden early.
			if (!isActive)
			{
				_viewAudioManager.StopSounds(SoundTag, true);
			}
		}
	}
}
