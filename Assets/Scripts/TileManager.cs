/*
 * Rebuilds the grid of tile views on each model map load, then raises MapLoaded. Each tile gets
 * its placement, a VIP lock shown only to non-subscribers, a cached texture from TileImageProvider
 * and a completed flag. Clicks go to TopPanelView.TryGoToTile, which decides what the click opens.
 */
using System;
using System.Collections.Generic;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.Model;
using Game.Scripts.UI.GameTopPanel;
using UnityEngine;
using Zenject;

namespace Assets.Scripts
{
    public class TileManager : MonoSingleton<TileManager>, ITileManager
    {
        [Inject] private IUserModel _userModel;
        [Inject] private IGameModel _gameModel;

        [SerializeField] private TileView _tilePrefab;
        [SerializeField] private Transform _tilesContainer;

        private readonly List<TileView> _tiles = new List<TileView>();

        public event Action MapLoaded;

        private GameModel Model => (GameModel)_gameModel;

        public void Show(bool show)
        {
            _tilesContainer.gameObject.SetActive(show);
        }

        protected override void InternalInit()
        {
            Model.OnMapDataIsLoaded += OnMapDataIsLoaded;
        }

        protected override void InternalOnDestroy()
        {
            Model.OnMapDataIsLoaded -= OnMapDataIsLoaded;
        }

        private void OnMapDataIsLoaded(MapDescription map)
        {
            foreach (var tile in _tiles)
            {
                // Destroy is deferred to the end of the frame, so old and new tiles briefly
                // coexist in the scene.
                Destroy(tile.gameObject);
            }

            _tiles.Clear();

            var mapData = Model.CurrentMapData;
            // The first array dimension is x and the second is y, matching the coords used for
            // images and tile state.
            for (int x = 0; x < mapData._tiles.GetLength(0); x++)
            for (int y = 0; y < mapData._tiles.GetLength(1); y++)
            {
                var tileData = mapData._tiles[x, y];
                var coords = new Vector2Int(x, y);
                var tile = Instantiate(_tilePrefab, _tilesContainer);
                tile.name = $"Tile_{x}_{y}";
                tile.SetPlacement(x, y);
                tile.SetVIPState(tileData.IsVIP && !_userModel.IsVIPSubscribed);
                tile.tileTexture.texture = TileImageProvider.instance.GetTileImage(mapData.Name, coords);
                // Counts as completed only at exactly 3 earned stars.
                tile.IsCompletedLevel = Model.GetTileState(mapData.Name, coords).EarnedStars == 3;
                tile.Clicked += OnTileClicked;
                _tiles.Add(tile);
            }

            // Raised only after every tile view exists.
            MapLoaded?.Invoke();
        }

        private void OnTileClicked(DraggbleObject tile)
        {
            // Only TileView instances subscribe to this handler, so the cast holds; the click is
            // passed on as coming from the world map.
            TopPanelView.instance.TryGoToTile(((TileView)tile).Placement, true);
        }
    }
}
