/*
 * Wraps the Unity Ads calls: a rewarded video whose result becomes a bool callback, and clue and
 * banner placements shown or hidden by id. Other code reaches it through Instance, which Awake
 * sets.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    public static AdManager Instance;

    void Awake()
    {
        Instance = this;
    }

    // Calls back true only when the ad was watched to its end.
    public void ShowRewardAd(System.Action<bool> Callback)
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = delegate (ShowResult result) { Callback(result == ShowResult.Finished); } });
    }

    public void ShowClueAd(bool isTop)
    {
        Advertisement.Banner.Show(isTop ? "clue_top" : "clue");
    }

    public void HideClueAd()
    {
        Advertisement.Banner.Hide("clue");
    }

    public void HideBannerAd()
    {
        Advertisement.Banner.Hide("banner");
    }
}
