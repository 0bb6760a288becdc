/*
 * Button that slides in from its layout position. Awake records the default anchored position;
 * SetActive places the button instantly and SetActiveAnimated tweens it there. Both restore the
 * default position when hiding. Clicks are re-raised as the Clicked event.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.Game.CustomViews
{
    public class InteractiveButton : MonoBehaviour, IResetPositionButtonView, IAnimatedView
    {
        private RectTransform _rectTransform;
        
        [SerializeField]
        private Button _button;
        
        [SerializeField]
        private float _duration;
        
        [SerializeField]
        private float _offsetX;

        private Vector2 _defaultAnchoredPos;

        public event Action Clicked;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            
            _defaultAnchoredPos = _rectTransform.anchoredPosition;

            _button.onClick.AddListener(OnClicked);
        }
        
        public void SetActive(bool isActive)
        {
            // Cancelling first stops an unfinished slide from overwriting the position set below.
            LeanTween.cancel(gameObject);
            gameObject.SetActive(isActive);

            if (isActive)
            {
                var anchoredPos = _rectTransform.anchoredPosition;

                // The shown position is the default x minus _offsetX. With a default x of 100 and
                // an offset of 40, the button sits at 60.
                anchoredPos.x = CalculateMoveXPosition(true);

                _rectTransform.anchoredPosition = anchoredPos;
            }
            else
            {
                _rectTransform.anchoredPosition = _defaultAnchoredPos;
            }
        }

        public void SetActiveAnimated(bool isActive)
        {
            gameObject.SetActive(isActive);
            
            if (isActive)
            {
                LeanTween.cancel(gameObject);
                // Eases with easeInBack over _duration toward the same shown position that
                // SetActive jumps to.
                LeanTween.moveX(_rectTransform, CalculateMoveXPosition(true), _duration).setEase(LeanTweenType.easeInBack);
            }
            else
            {
                LeanTween.cancel(gameObject);
                _rectTransform.anchoredPosition = _defaultAnchoredPos;
            }
        }

        private float CalculateMoveXPosition(bool isOn)
        {
            var anchoredPos = _defaultAnchoredPos;

            // Every call in this class passes true; false would give the mirrored position to the
            // right.
            return isOn ? anchoredPos.x - _offsetX : anchoredPos.x + _offsetX;
        }
        
        private void OnClicked()
        {
            Clicked?.Invoke();
        }
    }
}
