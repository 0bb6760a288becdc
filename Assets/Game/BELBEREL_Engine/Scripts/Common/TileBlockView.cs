/*
 * Single colorable block on a layered tile. Init stores its data and position, then draws it
 * either as a numbered empty outline or as its colored sprite. ColorIt later switches an uncolored
 * block to the colored look. Pointer clicks and entries reach the base events only while the block
 * is highlighted and still uncolored, and they also mark the area as non-draggable. Each show or
 * color drops the block in from above, and enabling it scales it up after a delay based on its
 * grid coordinate.
 */
using Assets.Scripts;
using Assets.Scripts.UI;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.BELBEREL_Engine.Scripts.EtoE2Migration;
using JellyTools.Utils;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class TileBlockView : DraggbleObject
    {
        [SerializeField]
        private Image _tileImage;
        
        [SerializeField]
        private TextAdapter _text;

        [SerializeField]
        private Color _hintColor = Color.yellow;

        private float _animationDuration = 0.45f;
        
        private float _animationDistance = 60f;
        
        [SerializeField]
        private AnimationCurve _movementCurve;

        [SerializeField]
        private RectTransform _bigAnchor;
        
        [SerializeField]
        private RectTransform _regularAnchor;
        
        [SerializeField]
        private Image _raycastImage;

        [FormerlySerializedAs("Completed")]
        [HideInInspector]
        public bool IsColored;

        private bool _isInitialized;
        
        private Sprite _coloredSprite;

        private BlockData _blockData;
        
        private int _blockIndex;

        private Vector3 _colorPosition;

        private void Start()
        {
            _tileImage.transform.localScale = Vector3.one * 1.02f;
            // Pointer hits on pixels with alpha below 0.1 pass through, so only the visible shape
            // of the block catches pointer events.
            _raycastImage.alphaHitTestMinimumThreshold = 0.1f;
        }

        /// <summary>
        /// Coord.y is the layer. On layer 0 the raycast image stays active after coloring; on
        /// higher layers it is hidden.
        /// </summary>
        public int DecorationLevel => Coord.y;
        public int Id => _blockData.Id;
        public bool IsActive
        {
            get => gameObject.activeInHierarchy;
            set => gameObject.SetActive(value);
        }

        public bool IsHighlighted { get; private set; }

        /// <summary>
        /// Assign this before Init, because Show reads it through DecorationLevel.
        /// </summary>
        public Vector3Int Coord { get; set; }

        public void Show()
        {
            if (IsColored)
            {
                ShowColored();
            }
            else
            {
                ShowUncolored();
            }
            
            Animate();
        }

        private void ShowColored()
        {
            _tileImage.sprite = _coloredSprite;
            _text.gameObject.SetActive(false);
            _tileImage.SetNativeSize();

            if (DecorationLevel != 0)
            {
                // Higher layers get the empty outline as their raycast sprite and then hide it, so
                // a colored upper block stops catching pointer events.
                _raycastImage.sprite =
                    _blockData.Size == Data.Types.BlockSizeType.OneByOne ? BlockManager.instance.EmptyTile : BlockManager.instance.Empty2x2Tile;
                _raycastImage.gameObject.SetActive(false);
            }
        }

        private void ShowUncolored()
        {
            // Both images get the same outline, so the clickable shape of the uncolored block
            // matches what is drawn.
            _raycastImage.sprite = _tileImage.sprite =
                _blockData.Size == Data.Types.BlockSizeType.OneByOne ? BlockManager.instance.EmptyTile : BlockManager.instance.Empty2x2Tile;

            _tileImage.SetNativeSize();
            _raycastImage.gameObject.SetActive(true);

            if (_blockData.Size == Data.Types.BlockSizeType.TwoByTwo)
            {
                // The 2x2 outline is doubled after SetNativeSize, and the number label moves to
                // the big anchor.
                _tileImage.rectTransform.sizeDelta *= 2;
                _text.rectTransform.anchoredPosition = _bigAnchor.anchoredPosition;
            }
            else
            {
                _text.transform.localScale = Vector3.one;
                _text.rectTransform.anchoredPosition = _regularAnchor.anchoredPosition;
            }

            // Labels are one-based: index 0 shows 1.
            _text.text = (_blockIndex + 1).ToString();
        }

        public bool ColorIt()
        {
            if (!IsColored)
            {
                // The highlight is cleared before IsColored is set, because SetHighlight ignores
                // colored blocks and would otherwise leave the hint tint in place.
                SetHighlight(false);
                IsColored = true;
                _tileImage.sprite = _coloredSprite;
                if (DecorationLevel != 0)
                {
                    _raycastImage.gameObject.SetActive(false);
                }
                _tileImage.SetNativeSize();
                _text.gameObject.SetActive(false);
                // Snaps to the position given by SetColorPosition before the drop animation; if
                // that was never called, the position is Vector3.zero.
                transform.localPosition = _colorPosition;
                Animate();
                // Returns true only for the first coloring. A block that is already colored is
                // left untouched and the call returns false.
                return true;
            }

            return false;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Flags the pointer as over a non-draggable area so the base OnDrag won't pan;
            // OnEndDrag resets the flag.
            _pointerOverNotDraggbleArea = true;
            
            if (CanColored)
            {
                base.OnPointerClick(eventData);
            }
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            _pointerOverNotDraggbleArea = true;

            if (CanColored)
            {
                base.OnPointerEnter(eventData);
            }
        }

        public void SetHighlight(bool enable)
        {
            if (IsColored)
            {
                return;
            }

            IsHighlighted = enable;
            _tileImage.color = IsHighlighted ? _hintColor : Color.white;
        }

        private void Animate()
        {
            var basePosition = transform.localPosition;
            // Starts 60 units above the resting position and tweens back down over 0.45 seconds
            // along _movementCurve.
            var startPosition = transform.localPosition + Vector3.up * _animationDistance;;
            transform.localPosition = startPosition;
            
            LeanTween.moveLocalY(gameObject, basePosition.y, _animationDuration).setEase(_movementCurve);
        }

        public void Init(int index, Vector3 pos, BlockData data, Sprite completedSprite, bool completed = false)
        {
            _blockData = data;
            _coloredSprite = completedSprite;
            IsColored = completed;
            _blockIndex = index;
            transform.localPosition = pos;
            _isInitialized = true;

            Show();
        }

        public void SetColorPosition(Vector3 colorPos)
        {
            _colorPosition = colorPos;
        }

        private void OnEnable()
        {
            // The block starts invisible every time it is enabled, and the coroutine grows it back
            // to full size.
            transform.localScale = Vector3.zero;
            StartCoroutine(DelayedAppearance());
        }

        System.Collections.IEnumerator DelayedAppearance()
        {
            yield return new WaitUntil(() => _isInitialized);
            // Blocks appear in a diagonal wave. Coord (3, y, 4) waits (3 + 4) * 0.03 = 0.21
            // real-time seconds, whatever the time scale.
            yield return new WaitForSecondsRealtime((Coord.x + Coord.z) * 0.03f);
            LeanTween.scale(gameObject, Vector3.one, 0.5f).setEaseOutExpo();
        }

        private bool CanColored => IsHighlighted && !IsColored;
    }
}
