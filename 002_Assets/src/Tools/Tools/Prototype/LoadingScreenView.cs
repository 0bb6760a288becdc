using TMPro;
using UnityEngine;

namespace ColorGarden
{
    public class LoadingScreenView : MonoBehaviour, ILoadingScreenView
    {
        private const float FadeDuration = 0.3f;

        [SerializeField]
        private TextMeshProUGUI _loadingText;

        public bool IsShown => gameObject.activeSelf;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetActiveAnimated(bool value)
        {
            gameObject.SetActive(value);
            if (value)
            {
                transform.localScale = Vector3.zero;
                LeanTween.scale(gameObject, Vector3.one, FadeDuration).setEaseOutCirc();
            }
        }

        private void Awake()
        {
            _loadingText.text = "Loading...";
        }
    }
}
