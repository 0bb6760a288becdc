/*
 * Toggles either the assigned child visual, through SetEffectActive, or the whole game object,
 * through SetActive, leaving the other untouched.
 */
using Game.BELBEREL_Engine.Scripts.Common;

using UnityEngine;

namespace ColorGarden.Lobby.Views
{
	public class MapUnlockEffect : MonoBehaviour, IMapUnlockEffect
	{
		[SerializeField] private GameObject _visual;

		public void SetEffectActive(bool isActive)
		{
			_visual.SetActive(isActive);
		}

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}
	}
}
