/*
 * Popup for spending energy on a colour tile. It is given the energy count, a preview render
 * texture and the tile's grid coordinate.
 */
using Game.BELBEREL_Engine.Scripts.Common;
using UnityEngine;

namespace ColorGarden.Lobby.Views.Popups
{
    public interface ISpentEnergyForColorTilePopup : IPopup
    {
        void SetEnergyCount(int count);
        void SetPreviewTileImage(RenderTexture texture);
        void SetTileCoord(Vector2Int coord);
    }
}
