/*
 * Wraps Unity Ads for two placements. ShowAd plays the interstitial placement only when the
 * SaveData no-ads flag is off and the placement is ready. ShowIncentivizedAd plays the rewarded
 * placement, and its result callback raises OnAdFinished for a fully watched video and OnAdFailed
 * for a skipped or failed one. ShowIncentivizedAd does not check readiness itself;
 * IsIncentivizedAdReady answers that separately.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows interstitials between games and rewarded videos, and reports how a video ended.
/// </summary>
public class AdManager : SingletonBehaviour<AdManager>
{
    public static Action OnAdFinished;
    public static Action OnAdFailed;

    public static int GamesBetweenAds = 3;
    // Hard runs are short, so more of them pass between ads.
    public static int HardGamesBetweenAds = 6;
    public static int AdCount = 1;

    public string m_interstitialPlacement = "video";
    public string m_incentivizedPlacement = "rewardedVideo";

    void Start()
    {
        // Keeps this object through scene loads, so the instance that Awake registered stays
        // valid.
        DontDestroyOnLoad(this);
    }

    public void ShowAd()
    {
        // The no-ads flag only blocks interstitials; rewarded videos stay available.
        if (SaveData.GetNoAds())
        {
            return;
        }

        if (Advertisement.IsReady(m_interstitialPlacement))
        {
            Advertisement.Show(m_interstitialPlacement, new ShowOptions());
        }
    }

    public bool IsIncentivizedAdReady()
    {
        return Advertisement.IsReady(m_incentivizedPlacement);
    }

    public void ShowIncentivizedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleIncentivizedResult;

        Advertisement.Show(m_incentivizedPlacement, options);
    }

    void HandleIncentivizedResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            if (OnAdFinished != null)
                OnAdFinished();
        }
        else
        {
            if (OnAdFailed != null)
                OnAdFailed();
        }
    }
}
