using System.Collections;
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
            StopAllCoroutines();
            gameObject.SetActive(value);
        }

        public void SetActiveAnimated(bool value)
        {
            StopAllCoroutines();
            if (value)
            {
                gameObject.SetActive(true);
                transform.localScale = Vector3.zero;
                LeanTween.scale(gameObject, Vector3.one, FadeDuration).setEaseOutCirc();
            }
            else if (gameObject.activeSelf)
            {
                StartCoroutine(Hide());
            }
        }

        private IEnumerator Hide()
        {
            yield return new WaitForSeconds(FadeDuration);
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            _loadingText.text = "Loading...";
        }
    }
}
