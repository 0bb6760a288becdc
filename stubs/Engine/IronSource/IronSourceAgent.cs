// Stand-in for the IronSource SDK's agent: a video is available while IronSourceManager delivers; a shown video ends on a later frame.
using UnityEngine;

public class IronSourceAgent
{
    public bool isRewardedVideoAvailable() => IronSourceManager.instance.Deliver;

    public void showRewardedVideo()
    {
        Debug.Log("IronSource: showRewardedVideo");
        var available = isRewardedVideoAvailable();
        PlayerLoop.Post(() =>
        {
            if (available)
            {
                IronSourceEvents.RaiseShown();
            }
            else
            {
                IronSourceEvents.RaiseShowFailed();
            }
        });
    }

    public void validateIntegration()
    {
    }

    public void init(string appKey)
    {
    }

    public void setUserId(string userId)
    {
    }

    public void onApplicationPause(bool isPaused)
    {
    }
}
