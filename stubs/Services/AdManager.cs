// Stand-in for the ad network and the store: each ad it would show is a printed line and closes at
// once; a purchase or restore is answered unpaid, so NO_ADS stays as it is.
using System;
using UnityEngine;

public class AdManager : SingletonMonoBehaviour<AdManager>
{
    public bool CanShowSplash { get; set; }

    /// <summary>The player's place on the leaderboard, 0 for none (set by RankingManager).</summary>
    public int Ranking { get; set; }

    public bool CanShowRewardVideo()
    {
        return true;
    }

    /// <summary>The video is watched to its end at once, then onWatched runs.</summary>
    public void ShowRewardVideo(Action onWatched)
    {
        Debug.Log("[Ad] reward video");
        onWatched();
    }

    public void ShowGameRect()
    {
        Debug.Log("[Ad] rectangle banner");
    }

    public void UpdateAdWithPause(bool isPause)
    {
        Debug.Log("[Ad] pause banner " + (isPause ? "shown" : "hidden"));
    }

    public void UpdateAdWithScene(string sceneName, bool isShow)
    {
        Debug.Log("[Ad] " + sceneName + " banner " + (isShow ? "shown" : "hidden"));
    }

    public void ShowWallAd()
    {
        Debug.Log("[Ad] wall ad");
    }

    /// <summary>Only when splash ads are allowed and no-ads was not bought; it closes at once.</summary>
    public void ShowSplashAd()
    {
        if (CanShowSplash && PlayerPrefs.GetInt("NO_ADS", 0) == 0)
        {
            Debug.Log("[Ad] splash ad");
        }
        SingletonMonoBehaviour<MainManager>.Instance.showAdWhenRetry = false;
    }

    public void Buy()
    {
        Debug.Log("[Store] no-ads purchase: not paid");
    }

    public void Restore()
    {
        Debug.Log("[Store] restore: nothing was bought");
    }
}
