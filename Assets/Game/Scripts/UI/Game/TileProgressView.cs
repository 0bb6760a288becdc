/*
 * Tile progress display: sets active stars on a StarComponent and shows a 0 to 1 progress as a
 * whole percentage.
 */
using TMPro;
using UnityEngine;

namespace Game.Scripts.UI.Game
{
    public class TileProgressView : MonoBehaviour, ITileProgressView
    {
        [SerializeField]
        private StarComponent _stars;

        [SerializeField]
        private TextMeshProUGUI _progressText;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void AddStars(int count, bool animate)
        {
            _stars.SetActiveStars(count, animate, 0);
        }

        public void SetStarsProgress(float progress)
        {
            // Example: 0.456 * 100 rounds to 46%.
            _progressText.text = Mathf.RoundToInt(progress * 100) + "%";
        }
    }
}
