/*
 * Terms popup that opens the privacy policy or terms of service URL and, when the user agrees,
 * raises OnApproved and destroys itself. The current language decides which pair of link buttons
 * gets listeners. The CN pair is used for "CN", and the other pair is used in every other case,
 * including when LocalizationManager has no instance.
 */
using ColorGarden.Load.View;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TermsPopup: MonoBehaviour, ITermsPopup
{
    [SerializeField] Button _privacyPolicy;
    [SerializeField] Button _termsOfService;
    [SerializeField] Button _privacyPolicyCN;
    [SerializeField] Button _termsOfServiceCN;

    [SerializeField] Button _agreeButton;

    public string TermsOfServiceURL;
    public string PrivacyPolicyURL;

    public event Action OnApproved;

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // Both pairs open the same two URLs. Only the buttons that get wired differ.
        if (LocalizationManager.instance != null && LocalizationManager.instance.CurrentLanguage == "CN")
        {
            _privacyPolicyCN.onClick.AddListener(OnPrivacyPolicy);
            _termsOfServiceCN.onClick.AddListener(OnTermsOfService);
        }
        else
        {
            _privacyPolicy.onClick.AddListener(OnPrivacyPolicy);
            _termsOfService.onClick.AddListener(OnTermsOfService);
        }

        _agreeButton.onClick.AddListener(OnAgree);
    }

    private void OnTermsOfService()
    {
        Application.OpenURL(TermsOfServiceURL);
    }

    private void OnPrivacyPolicy()
    {
        Application.OpenURL(PrivacyPolicyURL);
    }

    private void OnAgree()
    {
        OnApproved.SafeInvoke(true);
        // The popup is destroyed right after the event is raised, so it can be agreed to only
        // once.
        Destroy(gameObject);
    }
}
