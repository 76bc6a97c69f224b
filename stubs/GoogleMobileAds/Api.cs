// Stand-in for the AdMob plugin (GoogleMobileAds.Api): no ad network here. LoadAd raises OnAdLoaded
// (OnAdFailedToLoad while the host's AdRequest.NoFill is set); Show raises OnAdOpening, then OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRequest
    {
        /// <summary>Host-facing: every request fails with no fill while set.</summary>
        public static bool NoFill;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => request;
        }
    }

    public abstract class AdView
    {
        protected readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected AdView(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = !AdRequest.NoFill;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Host.Print($"AdMob: shown {GetType().Name} {adUnitId}");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Here Destroy only clears the loaded flag, and handlers stay subscribed.
        /// </summary>
        public void Destroy() => loaded = false;
    }

    public class BannerView : AdView
    {
        /// <summary>
        /// Here size and position are ignored, and Show on a banner raises OnAdClosed at once. A
        /// real banner stays on screen until it is hidden or destroyed.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }
}
