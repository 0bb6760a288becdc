/*
 * Confirmation popup for spending energy on a tile. The caller sets the energy count, a preview
 * texture and the tile coordinate before showing it. Close and submit clicks become Closed and
 * Submitted events.
 */
using System;
using Game.BELBEREL_Engine.Scripts.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ColorGarden.Lobby.Views.Popups
{
    public class SpentEnergyForColorTilePopup : MonoBehaviour, ISpentEnergyForColorTilePopup
    {
        #region Fields

        [Header("Buttons:")]
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _submitButton;

        [Header("Texts:")]
        [SerializeField]
        private TextMeshProUGUI _energyCount;

        [Header("Images:")]
        [SerializeField]
        private RawImage _tilePreviewImage;

        [Header("Data:")]
        [SerializeField]
        private Vector2Int _tileCoord;

        #endregion

        #region Events

        public event Action Closed;

        public event Action Submitted;

        #endregion
        
        /// <summary>
        /// Puts an "x" before the count, so 3 is shown as "x3".
        /// </summary>
        public void SetEnergyCount(int count)
            => _energyCount.text = $"x{count}";

        /// <summary>
        /// The RawImage keeps a reference to the texture, so later rendering into that texture
        /// shows up in the preview.
        /// </summary>
        public void SetPreviewTileImage(RenderTexture texture)
            => _tilePreviewImage.texture = texture;

        public void SetTileCoord(Vector2Int coord)
            => _tileCoord = coord;

        #region MonoBehaviour methods

        private void Awake()
        {
            // Listeners are added once in Awake, not on every enable, so showing the popup again
            // does not add duplicate handlers.
            AddEventHandlersToButtons();
        }

        public void SetActive(bool isActive) =>
            gameObject.SetActive(isActive);

        #endregion

        #region Private methods

        private void AddEventHandlersToButtons()
        {
            _closeButton.onClick.AddListener(TilePopupOnCloseButtonClicked);
            _submitButton.onClick.AddListener(TilePopupOnSubmitButtonClicked);
        }

        private void TilePopupOnCloseButtonClicked()
        {
            Closed?.Invoke();
        }

        private void TilePopupOnSubmitButtonClicked()
        {
            Submitted?.Invoke();
        }

        #endregion
       
    }
}
