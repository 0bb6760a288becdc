/*
 * Displays a prize block as a tinted tile image with an "X"-prefixed count label. BindBlock copies
 * a BlockModel's count onto the view, and the two color properties read and write the image and
 * label colors directly.
 */
using Game.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;
using TextAdapter = Assets.Scripts.UI.TextAdapter;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public class BlockPrizeView : MonoBehaviour
    {
        [SerializeField]
        private Image _tileImage;

        [SerializeField]
        private TextAdapter _countText;
        
        private int _count;

        private const string CountFormat = "X{0}";
        
        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                // Every assignment rewrites the label, so a count of 3 shows as X3.
                _countText.text = string.Format(CountFormat, _count);
            }
        }

        public Color ImageColor
        {
            get => _tileImage.color; 
            set => _tileImage.color = value;
        }

        public Color CountColor
        {
            get => _countText.color; 
            set => _countText.color = value;
        }

        public void BindBlock(BlockModel blockModel)
        {
            _countText.gameObject.SetActive(true);

            Count = blockModel.Count;
        }
    }
}
