/*
 * Deactivates its GameObject at start when running on the platform chosen in the inspector, and
 * also in the Windows editor.
 */
using UnityEngine;

public class HideForPlatform : MonoBehaviour
{
    [SerializeField] private RuntimePlatform _platform;

    private void Start()
    {
        if (Application.platform == _platform || Application.platform == RuntimePlatform.WindowsEditor)
        {
            gameObject.SetActive(false);
        }
    }
}
