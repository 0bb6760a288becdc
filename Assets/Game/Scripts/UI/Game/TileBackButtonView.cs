/*
 * Back button with UIAppearance show and hide animation; it re-raises its Button clicks as the
 * Clicked event.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Game
{
    public class TileBackButtonView : UIAppearance, ITileBackButtonView
    {
        [SerializeField]
        private Button _backButton;

        public event Action Clicked;

        private void Awake()
        {
            _backButton.onClick.AddListener(() => Clicked?.Invoke());
        }
    }
}
