/*
 * Builds the level gallery as a grid of LevelButton tiles for the current map, one tile at a time
 * from a coroutine. Tiles are ordered by earned stars, most first, then by each tile's Order.
 * UpdateGallery stops any fill still running, destroys the existing tiles and starts a new fill.
 * Each tile's events are forwarded: a level selection goes to the top panel's tile navigation, and
 * a VIP request is raised again as VipPopupShown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ColorGarden;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Assets.Scripts;
using Assets.Game.BELBEREL_Engine.Scripts.Data;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;

public class GalleryUI : MonoSingleton<GalleryUI>, IGalleryView, IVipPopupEvent
{
    /// <summary>
    /// Realtime delay between tiles, so a grid fills in at roughly 33 tiles per second whatever
    /// Time.timeScale is.
    /// </summary>
    private const float TimeBetweenTileCreation = 0.03f;
    
    [Inject] private IUserModel _userModel;

    [Header("Prefabs:")]
    [SerializeField] private LevelButton _levelButtonPrefab;
    [Header("Ref. to objects:")]
    [SerializeField] private GameObject _panel;
    [SerializeField] private Transform _gridContainer;
    [Header("Buttons:")]
    [SerializeField] private Button _closeButton;
    /// <summary>
    /// Tiles in creation order, which is the sorted order. GetButtonOf searches this list by
    /// coordinates, and ClearGrid empties it.
    /// </summary>
    private List<LevelButton> _allTiles;

    public event Action<string> VipPopupShown;
    public event Action Closed;

    public RectTransform GetButtonOf(Vector2Int coords)
    {
        // Matches on the map coordinates each tile was initialized with, not on its position in
        // the grid.
        return _allTiles.FirstOrDefault(b => b.Coords == coords).transform as RectTransform;
    }

    public void UpdateGallery()
    {
        // Stopping the running fill first keeps a half-finished fill from adding tiles to the grid
        // after it has been cleared.
        StopAllCoroutines();
        ClearGrid();

        FillGrid(GameLogic.instance.GameModel.CurrentMapData);
    }

    public void SetActive(bool value)
    {
        _panel.gameObject.SetActive(value);
    }
    
    protected override void Awake()
    {
        base.Awake();
        
        InitiallizeGallery();
        AddEventHandlersToButtons();
    }

    protected override void InternalInit()
    {
    }
    
    protected override void InternalOnDestroy()
    {
    }

    private void InitiallizeGallery()
    {
        _allTiles = new List<LevelButton>();
    }

    private void AddEventHandlersToButtons()
    {
        _closeButton.onClick.AddListener(OnCloseButtonClick);
    }

    private void ClearGrid()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during this
        // loop and every child is reached.
        for (int i = 0; i < _gridContainer.childCount; i++)
        {
            Destroy(_gridContainer.GetChild(i).gameObject);
        }

        _allTiles.Clear();
    }

    private void FillGrid(MapData mapData)
    {
        if (mapData == null)
            throw new InvalidOperationException(string.Format("Could fill {0}'s grid container: {1} is {2}", nameof(GalleryUI), nameof(mapData), null));

        // Only one fill runs at a time; a call that arrives mid-fill cancels the earlier fill.
        StopAllCoroutines();
        StartCoroutine(FillGrid());

        // Local iterator that captures mapData, so the tiles are read from the map given to this
        // call even if the current map changes later.
        IEnumerator FillGrid()
        {
            // One key per cell of the 2D tile array, holding the data needed to order the tiles.
            var compareKeys =
                from c in GetCoords(mapData._tiles)
                select new TileCompareKey
                {
                    Coords = c,
                    Data = mapData._tiles[c.x, c.y],
                    MapId = mapData.Name
                };
            
            var list = compareKeys.ToList();
            // Sorting looks up each tile's state on every comparison, so the order reflects the
            // stars earned at the moment this runs.
            list.Sort(new TileComparer());
            foreach (var compareKey in list)
            {
                TileMapData tileData = mapData._tiles[compareKey.Coords.x, compareKey.Coords.y];
                
                LevelButton tile = CreateTile(tileData, compareKey.Coords, mapData.Name);
                _allTiles.Add(tile);

                // Realtime wait, so the staggered appearance keeps going even while the game is
                // paused with timeScale 0.
                yield return new WaitForSecondsRealtime(TimeBetweenTileCreation);
            }
        }
    }

    private class TileCompareKey
    {
        public TileMapData Data;
        public Vector2Int Coords;
        public string MapId;
    }
    /// <summary>
    /// Puts tiles with more earned stars first and breaks ties by ascending Data.Order. Example: 3
    /// stars sorts ahead of 1 star; with equal stars, Order 2 sorts ahead of Order 5. Only the sign
    /// of the result matters, so -2 and 2 rank the same as -1 and 1.
    /// </summary>
    private class TileComparer : IComparer<TileCompareKey>
    {
        public int Compare(TileCompareKey t1, TileCompareKey t2)
        {
            var st1 = GameLogic.instance.GameModel.GetTileState(t1.MapId, t1.Coords);
            var st2 = GameLogic.instance.GameModel.GetTileState(t2.MapId, t2.Coords);
            
            if (st1.EarnedStars > st2.EarnedStars) return -2;
            if (st1.EarnedStars < st2.EarnedStars) return 2;

            if (t1.Data.Order > t2.Data.Order) return 1;
            if (t1.Data.Order < t2.Data.Order) return -1;
            return 0;
        }
    }
    private LevelButton CreateTile(TileMapData tileData, Vector2Int tileCoords, string mapName)
    {
        TileState tileState = GameLogic.instance.GameModel.GetTileState(mapName, tileCoords);
        int recommendedStars = GameLogic.instance.GameModel.GetRecommendedStarsAmountForLevel(tileData, tileState);
        // The VIP lock is shown only for VIP tiles while the user has no VIP subscription.
        bool showAsVIP = tileData.IsVIP && !_userModel.IsVIPSubscribed;
        
        LevelButton tile = Instantiate(_levelButtonPrefab, _gridContainer);
        tile.SetStarProgression(tileState.EarnedStars, recommendedStars);
        tile.Initialize(TileImageProvider.instance.GetTileImage(mapName, tileCoords), tileCoords, showAsVIP, 
            tileState.IsBoughtByEnergy, tileData.EnergyCost);
        
        // These handlers are attached to fresh instances, and ClearGrid destroys the old tiles
        // rather than reusing them.
        tile.LevelSelected += LevelButtonOnLevelSelected;
        tile.ShowVipPopup += LevelButtonOnVipPopupShown;
        
        return tile;
    }

    /// <summary>
    /// Row-major walk of the array: for a 2x3 array it yields (0,0), (0,1), (0,2), (1,0), (1,1),
    /// (1,2).
    /// </summary>
    private IEnumerable<Vector2Int> GetCoords(TileMapData[,] tiles2DArray)
    {
        for (var i = 0; i < tiles2DArray.GetLength(0); i++)
            for (var k = 0; k < tiles2DArray.GetLength(1); k++)
                yield return new Vector2Int(i, k);
    }
    
    private void LevelButtonOnVipPopupShown(string triggerName)
    {
        VipPopupShown?.Invoke(triggerName);
    }
    
    private void LevelButtonOnLevelSelected(Vector2Int coords)
    {
        TopPanelView.instance.TryGoToTile(coords, false);
    }

    private void OnCloseButtonClick()
    {
        Closed?.Invoke();
    }
}
