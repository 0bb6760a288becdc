/*
 * Map tile view that pans the shared Panner while it is dragged and raises Clicked only when the
 * press was not part of a drag. It also records its grid placement, shows a VIP lock overlay, and
 * owns an animated coin object that it destroys along with itself.
 */
using Game.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Zenject;
using Image = UnityEngine.UI.Image;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class TileView : DraggbleObject
    {
        [SerializeField]
        public RawImage tileTexture;
        
        [SerializeField]
        private Image _hitTestImage;

        [SerializeField]
        private GameObject _vipLock;

        [SerializeField]
        private GameObject _animatedCoinPrefub;

        [SerializeField]
        private GameObject _harvestedCoinPin;

        [SerializeField]
        private GameObject _harvestingCoinIcon;
        
        private GameObject _animatedCoin;

        public GameObject HarvestingCoinIcon
        {
            get
            {
                // Each read moves the animated coin to the harvesting icon's world position,
                // assigned as its local position, and activates the coin before returning it.
                _animatedCoin.transform.localPosition = _harvestingCoinIcon.transform.position;
                _animatedCoin.SetActive(true);
                return _animatedCoin;
            }
        }        
        public bool IsShown { get; private set; }

        public bool IsHighlighted { get; private set; }

        public bool IsCompletedLevel;

        private Vector2Int _placement;

        public Vector2Int Placement => _placement;

        private void Start()
        {
            // Pixels with alpha below 0.1 ignore pointer hits, so only the visible tile shape is
            // clickable.
            _hitTestImage.alphaHitTestMinimumThreshold = 0.1f;
        }

        public void SetVIPState(bool locked)
        {
            _vipLock.SetActive(locked);
        }

        public void SetPlacement(int x, int y)
        {
            _placement = new Vector2Int(x, y);
        }

        public void SetHarvestingPinInfoVisible(bool ready)
        {
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // OnDrag sets _isInDrag and OnEndDrag clears it, so a click reported during a drag
            // does not raise Clicked.
            if (_isInDrag) return;

            base.OnPointerClick(eventData);
        }

        /// <summary>
        /// Overridden as empty, so entering this tile never raises PointerDown.
        /// </summary>
        public override void OnPointerEnter(PointerEventData eventData)
        {
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            Panner.instance.StopDragCoroutine();
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (Panner.instance == null)
            {
                return;
            }

            Panner.instance.Pan(eventData.delta);
            _isInDrag = true;
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            // Unlike the base, ending a drag does no smooth release and only clears the drag flag.
            _isInDrag = false;
        }

        private void OnDestroy()
        {
            Destroy(_animatedCoin);
        }
    }
}
