/*
 * Wraps Unity Ads: it shows and hides the "banner" placement and plays a rewarded video. Awake
 * stores the latest instance in the static field so other scripts can reach it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AllAds : MonoBehaviour
{
    public static AllAds instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowBanner()
    {
        Advertisement.Banner.Show("banner");
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }

    // A finished rewarded video earns the continue button on the failed panel.
    public void showUnityAdRewarded()
    {
        // When no ad is ready, nothing is shown and no reward can follow.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var options = new ShowOptions { resultCallback = HandleRewardedResult };
            Advertisement.Show("rewardedVideoZone", options);
        }
    }

    private void HandleRewardedResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Game_Controller.Instance.Active_Continue_btn();
        }
    }
}
