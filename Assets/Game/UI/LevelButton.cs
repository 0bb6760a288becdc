/*
 * One gallery tile: it shows the level thumbnail, star progress, VIP lock and energy price, and on
 * click raises either a VIP-popup request or a level selection with its coordinates.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class LevelButton : MonoBehaviour
{
    [SerializeField] private Button _button = default;
    [SerializeField] private RawImage _thumbnail = default;
    [SerializeField] private Image _subTilePrefab = default;
    [SerializeField] private GameObject _lock = default;
    [SerializeField] private StarComponent _starComponent = default;
    [SerializeField] private Image _acquiredIcon = null;
    [SerializeField] private Sprite _acquiredSprite = null;
    [SerializeField] private Sprite _purchaseRequiredSprite = null;
    [SerializeField] private TextMeshProUGUI _priceLabel;
    
    
    private Vector2Int _tileCoords;
    
    public Vector2Int Coords => _tileCoords;
    
    public event System.Action<string> ShowVipPopup;
    public event System.Action<Vector2Int> LevelSelected;
    
    private void Start()
    {
        _button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        // The visible lock is the VIP gate, so a locked tile never raises LevelSelected.
        if (_lock.activeSelf)
        {
            ShowVipPopup?.Invoke("Pressed premium level");
            return;
        }

        LevelSelected.SafeInvoke(_tileCoords);
    }

    public void Initialize(RenderTexture thumbnail, Vector2Int tileCoords, bool showVIPLock, bool isAcquired, int energyPrice)
    {
        _tileCoords = tileCoords;

        _thumbnail.texture = thumbnail;
        _thumbnail.enabled = true;

        // Set from showVIPLock, which also decides how OnClick behaves.
        _lock.SetActive(showVIPLock);

        _acquiredIcon.sprite = isAcquired ? _acquiredSprite : _purchaseRequiredSprite;
        // Example: an energyPrice of 5 shows "x5"; the label is hidden once the level is acquired.
        _priceLabel.text = "x" + energyPrice;
        _priceLabel.gameObject.SetActive(!isAcquired);
    }

    public void SetStarProgression(int amount, int recommendedAmount)
    {
        _starComponent.SetActiveStars(amount, false, recommendedAmount);
    }

    private void OnDestroy()
    {
        // Drops all LevelSelected subscribers when the tile is destroyed.
        LevelSelected = null;
    }
}
