/*
 * Singleton popup manager that toggles a shared fade overlay and starts with it hidden. Its
 * singleton init and destroy hooks do nothing.
 */
using TMPro;
using UnityEngine;

namespace Game.Scripts.Game.Popups
{
    public class PopupManager : MonoSingleton<PopupManager>, IPopupManager
    {
        [SerializeField] private GameObject _fade;

        [SerializeField] private Transform _staticPopupsContainer;

        public void SetFadeActive(bool isActive)
        {
            _fade.SetActive(isActive);
        }

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
        }

        private void Start()
        {
            SetFadeActive(false);
        }
    }
}
