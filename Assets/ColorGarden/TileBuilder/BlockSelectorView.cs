/*
 * Builds and runs the strip of block buttons for the current tile. SetButtons rebuilds the strip
 * from a list and keys each button by block id in a dictionary, which SelectButton, MarkCompleted
 * and PressBlockWithId then look up. A button click may first scroll the container and then raises
 * BlockButtonClicked with that block's id. Showing and hiding go through Show, which also forwards
 * to a UIAppearance component when the object has one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.Scripts.UI.Game;
using UnityEngine;

namespace ColorGarden.TileBuilder
{
    public class BlockSelectorView : MonoBehaviour, IBlockSelectorTutorial, IBlockSelector, IAnimatedView, IView
    {
        [SerializeField] private BlockButton _blockButtonPrefab;
        [SerializeField] private RectTransform _blockButtonContainer;
        
        private Dictionary<int, BlockButton> _blockButtons = new Dictionary<int, BlockButton>();

        public event Action<int> BlockButtonClicked;

        public void SetActive(bool isActive)
        {
            Show(isActive, isAnimated: false);
        }
        
        /// <summary>
        /// Only showing is animated: isAnimated equals isActive, so hiding turns the object off at
        /// once.
        /// </summary>
        public void SetActiveAnimated(bool isActive)
        {
            Show(isActive, isAnimated: isActive);
        }

        private void Show(bool isActive, bool isAnimated)
        {
            if (!isAnimated || isActive)
                gameObject.SetActive(isActive);
            UIAppearance uiApp = GetComponent<UIAppearance>();
            if (uiApp != null)
                uiApp.Show(isActive, isAnimated);
        }

        public void SetButtons(List<BlockButtonInfo> buttonsInfos)
        {
            ClearButtons();

            foreach (BlockButtonInfo buttonInfo in buttonsInfos)
            {
                BlockButton button = Instantiate(_blockButtonPrefab, _blockButtonContainer);
                // The position in the list becomes the shown label, so index 0 displays as "1".
                int index = buttonsInfos.IndexOf(buttonInfo);
                button.IsPriceVisible = buttonInfo.Price > 0;
                button.Price = buttonInfo.Price;
                button.InitBlockTile(buttonInfo.BlockData, index);
                button.IsCompleted = buttonInfo.IsCompleted;
                // Each pass of the loop has its own button and buttonInfo variables, so each
                // lambda reports its own block id.
                button.Clicked += () =>
                {
                    MoveScrollerIfButtonOutOfScreen(button);
                    BlockButtonClicked?.Invoke(buttonInfo.BlockData.Id);
                };
                _blockButtons[buttonInfo.BlockData.Id] = button;
            }
            // Every rebuild shifts the container a further 200 units to the right of its current
            // position.
            Vector2 anchorPosition = _blockButtonContainer.anchoredPosition;//move to right
            _blockButtonContainer.anchoredPosition = new Vector2(anchorPosition.x + 200f, anchorPosition.y);
        }
        
        public void SelectButton(int blockId)
        {
            foreach (KeyValuePair<int, BlockButton> keyValuePair in _blockButtons)
            {
                // Only the button whose key matches is selected; an unknown id leaves every button
                // unselected.
                keyValuePair.Value.IsSelected = keyValuePair.Key == blockId;
            }
        }

        public void MarkCompleted(int blockId)
        {
            if (_blockButtons.TryGetValue(blockId, out BlockButton blockButton))
            {
                blockButton.IsCompleted = true;
            }
        }

        public void Clean()
        {
            ClearButtons();
        }
        
        public void PressBlockWithId(int blockId)
        {
            if (_blockButtons.TryGetValue(blockId, out BlockButton blockButton))
            {
                blockButton.OnPointerClick(null);
            }
        }

        public List<IBlockButtonTutorial> GetTileButtons()
        {
            return _blockButtons.Values.Cast<IBlockButtonTutorial>().ToList();
        }
        
        private void ClearButtons()
        {
            // Destroys every child of the container, not just tracked buttons. Unity defers the
            // destruction to the end of the frame, and the dictionary is cleared right away.
            foreach (Transform transform in _blockButtonContainer)
            {
                Destroy(transform.gameObject);
            }
            _blockButtons.Clear();
        }
        
        private void MoveScrollerIfButtonOutOfScreen(BlockButton blockButton)
        {
            RectTransform rectTransform = blockButton.GetComponent<RectTransform>();
            // Compares the button's world x with the screen width. For example, a button 100 wide
            // moves the container left by 120 over 0.3 seconds.
            if (rectTransform.transform.position.x > Screen.width)
            {
                LeanTween.moveLocalX(_blockButtonContainer.gameObject, _blockButtonContainer.transform.localPosition.x - rectTransform.sizeDelta.x * 1.2f, 0.3f).setEaseOutBack();
            }
        }
    }
}
