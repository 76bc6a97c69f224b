using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class GoogleMobileAdsWrapper : MonoBehaviour
{
    static string outputMessage = string.Empty;
    public bool showBannerAd = true;

    public string ANDROID_ADMOB_BANNER_ID = "[ANDROID_BANNER_AD]";
    public string IPHONE_ADMOB_BANNER_ID = "[IPHONE_BANNER_AD]";

    public string ANDROID_ADMOB_INTERSTIATIAL_ID = "[ANDROID_INTERSTIATIAL_AD]";
    public string IPHONE_ADMOB_INTERSTIATIAL_ID = "[IPHONE_INTERSTIATIAL_AD]";

    private BannerView bannerView;
    private InterstitialAd interstitial;

    [HideInInspector]
    bool IsInterstisialsAdReady = false;

    public static GoogleMobileAdsWrapper Instance;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    void Awake()
    {
        // A copy from a reloaded scene goes, so only the first one persists.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
        if (showBannerAd)
        {
            RequestBanner();
        }

        RequestInterstitial();
    }

    private void RequestBanner()
    {
#if UNITY_ANDROID
        string adUnityId = ANDROID_ADMOB_BANNER_ID;
#elif UNITY_IPHONE
        string adUnityId = IPHONE_ADMOB_BANNER_ID;
#else
        string adUnityId = ANDROID_ADMOB_BANNER_ID;
#endif

        bannerView = new BannerView(adUnityId, AdSize.SmartBanner, AdPosition.Top);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returns from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

    public void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnityId = ANDROID_ADMOB_INTERSTIATIAL_ID;
#elif UNITY_IPHONE
        string adUnityId = IPHONE_ADMOB_INTERSTIATIAL_ID;
#else
        string adUnityId = ANDROID_ADMOB_INTERSTIATIAL_ID;
#endif

        interstitial = new InterstitialAd(adUnityId);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()                  
                .AddTestDevice("SIMULATOR")
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddTestDevice("FA0226C6D1A309EE7F3BD14852EDA27E")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

   
    public bool isInterstialAdReady()
    {
        return IsInterstisialsAdReady;
    }
    #region BannerAdsCallback
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeftApplication event received");
    }
    #endregion

    #region InterstitialAdCallback
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLoaded event received.");

        IsInterstisialsAdReady = true;
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);

    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialClosed event received");

        if (interstitial != null)
        {
            IsInterstisialsAdReady = false;
            interstitial.Destroy();
        }
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
