/*
 * Top HUD panel that shows coins, block energy and stars, and decides what a tile click leads to.
 * Clicks routed by TileManager land in TryGoToTile, which checks the map lock, VIP status and
 * whether the tile was bought with energy, then raises one of three events for other code to act
 * on. Star changes flow through SetStars, which re-checks the lock overlay and, through
 * NextUnlockWorld, whether a map has unlocked since the last matching load. InternalInit runs from
 * Awake and dereferences the injected model, so injection has to happen before Awake.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using ColorGarden;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Data;
using Game.Scripts.Game;
using Game.Scripts.Model;
using Infra.AtoB;
using Infra.AudioManager;
using TMPro;
using UnityEngine;
using Zenject;

namespace Game.Scripts.UI.GameTopPanel
{
    public class TopPanelView : MonoSingleton<TopPanelView>, ITopPanelView, IVipPopupEvent, IViewAudioRequester
    {
        [Inject] private GameResourcesConfig _gameResourcesConfig;
        [Inject] private EconomyController _economyController;
        [Inject] private AtoBConfiguration _atoBConfiguration;
        [Inject] private IUserModel _userModel;
        [Inject] private IGameModel _gameModel;

        [Header("Views:")]
        [SerializeField] private BlockBoxView _blockBox;
        [SerializeField] private CoinsView _coins;
        [SerializeField] private LockMapView _lockMapView;

        [Header("Texts:")]
        [SerializeField] private TextMeshProUGUI _starsText;

        [Header("Refs. to objects:")]
        [SerializeField] private Canvas _canvas;

        /// <summary>
        /// Id of the last unlocked map as of init or the latest load of that map; NextUnlockWorld
        /// compares the model's current value against it.
        /// </summary>
        private string _knownUnlockedMapId;
        /// <summary>
        /// Id of the current map while it lacks enough stars, otherwise null. Non-null blocks
        /// TryGoToTile, and its change from set to unlocked fires the unlock popup.
        /// </summary>
        private string _lockedMapId;

        public IViewAudioManager ViewAudioManager { private get; set; }

        public event Action<Vector2Int, bool> AttemptTileAccess;
        public event Action<Vector2Int> OpenTilePopup;
        public event Action<string> OpenMapUnlockAnimationPopup;
        public event Action<string> VipPopupShown;

        public GameResourcesConfig GameResourcesConfig => _gameResourcesConfig;

        public int MaxEnergyAmount => _economyController.MaxEnergy;

        public string BlockBoxTimerValue => _blockBox.TimeValue;

        /// <summary>
        /// A new value is built on every read, pairing the coins transform with this panel's
        /// canvas.
        /// </summary>
        public BesierPointInput CoinsBesierPoint => new BesierPointInput { Point = _coins.transform, Canvas = _canvas };

        public BesierPointInput BlockBoxBesierPoint => new BesierPointInput { Point = _blockBox.transform, Canvas = _canvas };

        public UnlockWorldInfo NextUnlockWorld
        {
            get
            {
                var map = Model.LastUnlockedMapDescription;
                // Null while the model's last unlocked map is the one already known. Example:
                // known id "a" and last unlocked "b" gives an info object for "b".
                return map.id == _knownUnlockedMapId ? null : new UnlockWorldInfo { MapId = map.id, MapName = map.name };
            }
        }

        /// <summary>
        /// Hard cast: any IGameModel that is not a GameModel throws InvalidCastException here.
        /// </summary>
        private GameModel Model => (GameModel)_gameModel;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            // Values are only pushed into the child views, never bound, so showing the panel
            // re-reads coins, energy and stars; GameManager.instance must exist at this point.
            if (value)
            {
                UpdateCoinsAmountView(GameManager.instance.GetPaidCoinsAmount());
                UpdateEnergyAmountView(GameManager.instance.GetBlockEnergy().Amount);
                SetStars(_userModel.StarsCollected);
            }
        }

        public void SetStars(int stars)
        {
            _starsText.text = stars.ToString();
            // Every star change re-evaluates the current map's lock before the next-world flag is
            // updated.
            HandleLockedMap();
            GameUIManager.instance.IsNextWorldAvailable = NextUnlockWorld != null;
        }

        public void ShowCurrencyBar(bool isShown)
        {
            _coins.gameObject.SetActive(isShown);
            _blockBox.gameObject.SetActive(isShown);
        }

        public void HandleLockedMap()
        {
            var map = Model.CurrentMapDescription;
            // With no current map, the lock state and overlay are left as they were.
            if (map == null)
            {
                return;
            }

            var requiredStars = Model.GetRequiredStars(map);
            var isLocked = _userModel.StarsCollected < requiredStars;
            // The popup fires only on the transition: an earlier call recorded this map as locked,
            // and now the stars suffice. Example: 10 required, 9 collected sets the id; a later
            // call at 10 fires the popup with "10".
            if (!isLocked && _lockedMapId == map.id)
            {
                OpenMapUnlockAnimationPopup?.Invoke(requiredStars.ToString());
            }

            // Stored after the check so that the next call compares against this call's state.
            _lockedMapId = isLocked ? map.id : null;
            _lockMapView.SetStarsAmount(_userModel.StarsCollected, requiredStars);
            _lockMapView.SetActive(isLocked);
        }

        public void TryGoToTile(Vector2Int coords, bool fromWorldMap)
        {
            // While the current map is locked, tile clicks do nothing.
            if (_lockedMapId != null)
            {
                return;
            }

            var tile = Model.GetCurrentTileData(coords);
            // Checks run in order (lock, VIP, bought with energy) and the first match ends the
            // method; a VIP tile without a subscription only requests the VIP popup.
            if (tile.IsVIP && !_userModel.IsVIPSubscribed)
            {
                VipPopupShown?.Invoke("Pressed premium tile");
                return;
            }

            // Tiles already bought with energy request access directly, with false as the flag;
            // all others open the tile popup.
            if (Model.GetTileState(Model.CurrentMapData.Name, coords).IsBoughtByEnergy)
            {
                AttemptTileAccess?.Invoke(coords, false);
                return;
            }

            OpenTilePopup?.Invoke(coords);
        }

        /// <summary>
        /// Stores the amount through GameManager first, then redraws the counter.
        /// </summary>
        public void UpdateCoinsAmount(double amount)
        {
            GameManager.instance.UpdateCoinsAmount(amount);
            UpdateCoinsAmountView(amount);
        }

        public void UpdateCoinsAmountView(double amount)
        {
            _coins.Amount = amount;
        }

        public void UpdateEnergyAmount(int amount, BlockEnergyType type, string triggeredBy)
        {
            // spendEnergy is passed as false; GameManager sets the absolute amount and saves.
            GameManager.instance.UpdateBlockEnergyAmount(amount, type, triggeredBy, false);
            UpdateEnergyAmountView(amount);
        }

        public void UpdateEnergyAmountView(int amount)
        {
            _blockBox.BlockEnergyAmount = amount;
        }

        public AtoBDataBase PrepareDataToAnimate(GameObject movingPrefab, int count, RewardType type)
        {
            // Energy rewards fly to the block box, and every other RewardType flies to the coins
            // counter; the motion starts from this panel and is parented under it.
            var target = type == RewardType.Energy ? _blockBox.transform : _coins.transform;
            return new AtoBDataBase
            {
                count = count,
                movingObject = movingPrefab,
                from = transform,
                to = target,
                parent = transform,
                motionData = _atoBConfiguration.MotionPreset.Data
            };
        }

        protected override void InternalInit()
        {
            // Seeds the known id so that NextUnlockWorld starts as null and stays null until a
            // further map unlocks.
            _knownUnlockedMapId = Model.LastUnlockedMapDescription.id;
            Model.OnMapDataIsLoaded += OnMapDataIsLoaded;
        }

        protected override void InternalOnDestroy()
        {
            // Mirrors the subscription made in InternalInit.
            Model.OnMapDataIsLoaded -= OnMapDataIsLoaded;
        }

        private void OnMapDataIsLoaded(MapDescription map)
        {
            // Loading the last unlocked map marks it as known, which clears NextUnlockWorld;
            // loading any other map leaves the known id unchanged.
            if (map.id == Model.LastUnlockedMapDescription.id)
            {
                _knownUnlockedMapId = map.id;
            }

            // Cleared before SetStars, so a map that is already unlocked when loaded never fires
            // the unlock popup; the popup needs a locked state to be seen after the load.
            _lockedMapId = null;
            SetStars(_userModel.StarsCollected);
        }
    }
}
