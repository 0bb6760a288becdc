/*
 * Shows up to three star objects for a score, pops in newly shown stars when asked, and labels a
 * recommended count when it exceeds the score.
 */
using TMPro;
using UnityEngine;

public class StarComponent : MonoBehaviour
{
    private const float AnimationDuration = 0.3f;

    [SerializeField] private GameObject _firstStar = default;
    [SerializeField] private GameObject _secondStar = default;
    [SerializeField] private GameObject _thirdStar = default;
    [SerializeField] private TextMeshProUGUI _recommendedLabel = default;

    public void SetActiveStars(int amount, bool animate, int recommendedAmount)
    {
        var stars = new[] { _firstStar, _secondStar, _thirdStar };
        for (var i = 0; i < stars.Length; i++)
        {
            var wasActive = stars[i].activeSelf;
            stars[i].SetActive(i < amount);
            // Only stars switching on in this call animate, scaling from zero to one over 0.3 s.
            // Example: going from 1 to 3 stars animates the second and third; amounts above 3
            // still show three.
            if (animate && !wasActive && i < amount)
            {
                stars[i].transform.localScale = Vector3.zero;
                LeanTween.scale(stars[i], Vector3.one, AnimationDuration).setEaseOutCirc();
            }
        }

        // Empty unless the recommendation is higher; for example, 2 stars with 3 recommended shows
        // "Recommended: 3".
        _recommendedLabel.text = recommendedAmount > amount ? "Recommended: " + recommendedAmount : string.Empty;
    }
}
