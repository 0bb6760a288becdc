/*
 * Singleton holding the current language code, set in the inspector with "EN" as the default; its
 * init and teardown hooks do nothing.
 */
using UnityEngine;

public class LocalizationManager : MonoSingleton<LocalizationManager>
{
    [SerializeField] private string _currentLanguage = "EN";

    public string CurrentLanguage => _currentLanguage;

    protected override void InternalInit()
    {
    }

    protected override void InternalOnDestroy()
    {
    }
}
