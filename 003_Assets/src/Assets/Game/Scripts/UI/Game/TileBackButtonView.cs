using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Game
{
    public class TileBackButtonView : MonoBehaviour, ITileBackButtonView
    {
        private const float AppearDuration = 0.3f;

        [SerializeField]
        private Button _backButton;

        public event Action Clicked;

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
            _backButton.onClick.AddListener(() => Clicked?.Invoke());
        }
    }
}
