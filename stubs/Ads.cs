// Stand-ins for the Google Mobile Ads SDK (GoogleMobileAds.Api) and Unity Ads (UnityEngine.Advertisements),
// not the SDKs: no ad network is reached. An ad loads when its ad unit id is not empty; showing a loaded
// ad raises its events; a banner and a Unity ad write to the console what a screen would show.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword) => this;
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class Reward : EventArgs { public string Type; public double Amount; }

    /// <summary>What the three ads share: their events, and loading for an ad unit id.</summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected string adUnitId;
        protected bool loaded;

        protected Ad(string adUnitId) => this.adUnitId = adUnitId;

        public bool IsLoaded() => loaded;

        protected void Load()
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        /// <summary>A loaded full-screen ad is shown once: it opens, runs and closes.</summary>
        protected void Open(Action run)
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            run();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The player taps the ad: it opens its page outside the app, and the player comes back.</summary>
        public void Click()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) => this.position = position;

        public void LoadAd(AdRequest request) => Load();
        public void Show() => Console.WriteLine(loaded ? $"[Ads] banner {adUnitId} shown at the {position}" : "[Ads] banner: nothing loaded to show");
        public void Hide() => Console.WriteLine("[Ads] banner hidden");
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public void LoadAd(AdRequest request) => Load();
        public void Show() => Open(() => Console.WriteLine($"[Ads] interstitial {adUnitId} shown"));
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base(null) { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show() => Open(() =>
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 10 });
        });
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string gameId, bool testMode) => Advertisement.gameId = gameId;
        public static void Show() => Console.WriteLine("[Unity Ads] video ad shown for game " + gameId);
    }
}
