/*
 * Shows Google Mobile Ads banners and interstitials unless the user has bought ad removal. MakeAds
 * creates and loads both ads; the banner shows once loaded, and the interstitial is reloaded after
 * each close. OnInterstitialAdOn limits interstitials through isAdCanbeShown, which a coroutine
 * sets back to true every adterm seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

public class CGoogleAdsManager : MonoBehaviour
{
    private BannerView _bannerView;
    private InterstitialAd _interstitialAd;
    private RewardBasedVideoAd _rewardBasedVideo;

    public float adterm;

    private string adUnitId_B = "YOUR_BANNER_AD_UNIT_ID";
    private string adUnitId_I = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private string adUnitId_R = "YOUR_REWARDED_AD_UNIT_ID";

    private bool isAdCanbeShown;

    // Use this for initialization
    void Start ()
    {
        adterm = 600f;
        isAdCanbeShown = true;
        StartCoroutine("AdCanbeShownCoroutine");
    }

    /// <summary>
    /// The flag is re-armed on a fixed period, not timed from each show. With adterm at 600, an ad
    /// shown at 590 s can be followed by another at the 600 s tick.
    /// </summary>
    IEnumerator AdCanbeShownCoroutine()
    {
        while(true)
        {
            yield return new WaitForSeconds(adterm);
            if (isAdCanbeShown == false)
            {
                isAdCanbeShown = true;
            }
        }
    }

    public void MakeAds()
    {
        if (CUser.user.GetDidBuyRemoveAd()) return;


        _bannerView = new BannerView(adUnitId_B, AdSize.Banner, AdPosition.BottomLeft);
        _interstitialAd = new InterstitialAd(adUnitId_I);

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("YOUR_TEST_DEVICE_ID_1")
            .AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();

        _bannerView.LoadAd(request);
        _bannerView.OnAdLoaded += BannerLoaded;
        _bannerView.OnAdFailedToLoad += BannerLoadedFail;

        _interstitialAd.LoadAd(request);
        _interstitialAd.OnAdLoaded += InterstitialAdLoaded;
        _interstitialAd.OnAdFailedToLoad += InterstitialAdLoadedFail;
        _interstitialAd.OnAdClosed += InterstitialadClose;
    }

    /// <summary>
    /// Requires MakeAds to have created the banner first. Only the banner is destroyed; the
    /// interstitial is left as it is.
    /// </summary>
    public void DeleteAds()
    {
        _bannerView.Destroy();
    }
    private void BannerLoaded(object sender, EventArgs e)
    {
        if (CUser.user.GetDidBuyRemoveAd()) return;

        _bannerView.Show();
    }
    private void BannerLoadedFail(object sender, EventArgs e)
    {
    }

    private void InterstitialAdLoaded(object sender, EventArgs e)
    {
    }

    private void InterstitialAdLoadedFail(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Loads a new interstitial after each close, so the next OnInterstitialAdOn can find one
    /// loaded.
    /// </summary>
    private void InterstitialadClose(object sender, EventArgs e)
    {
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("YOUR_TEST_DEVICE_ID_1")
            .AddTestDevice("YOUR_TEST_DEVICE_ID_2").Build();
        _interstitialAd.LoadAd(request);
    }

    public void OnInterstitialAdOn()
    {
        if (CUser.user.GetDidBuyRemoveAd()) return;

        if (isAdCanbeShown == false)
        {
            return;
        }

        // The cooldown is spent only when an ad is actually shown. An unloaded ad leaves the flag
        // set for the next call.
        if (_interstitialAd.IsLoaded())
        {
            isAdCanbeShown = false;
            _interstitialAd.Show();
        }
    }
}
