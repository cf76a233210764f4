// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): the ad types that AdController calls, and CustomNativeTemplateAd.
// A load succeeds while the device is online; a shown rewarded video is watched to the end. Reward and
// AdFailedToLoadEventArgs are src/'s own, so this file is compiled with src/.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }

        // Raises the failed event offline; returns whether it loaded.
        internal static bool Load(object ad, EventHandler<AdFailedToLoadEventArgs> failed)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable) return true;
            failed?.Invoke(ad, new AdFailedToLoadEventArgs { Message = "Network Error" });
            return false;
        }
    }

    public class BannerView
    {
        private bool _loaded, _shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // A loaded banner shows itself.
        public void LoadAd(AdRequest request)
        {
            _loaded = AdRequest.Load(this, OnAdFailedToLoad);
            Show();
        }

        public void Show()
        {
            if (!_loaded || _shown) return;
            _shown = true;
            Console.WriteLine("[ads] banner shown");
        }

        public void Hide()
        {
            if (!_shown) return;
            _shown = false;
            Console.WriteLine("[ads] banner hidden");
        }

        public void Destroy() => Hide();
    }

    public class InterstitialAd
    {
        private bool _loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request) => _loaded = AdRequest.Load(this, OnAdFailedToLoad);

        public bool IsLoaded() => _loaded;

        // An interstitial is used up once shown.
        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            Console.WriteLine("[ads] interstitial shown");
        }

        public void Destroy() => _loaded = false;
    }

    public class RewardBasedVideoAd
    {
        private bool _loaded;

        private RewardBasedVideoAd() { }

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) => _loaded = AdRequest.Load(this, OnAdFailedToLoad);

        public bool IsLoaded() => _loaded;

        // The viewer watches to the end: the reward, then the close. The video is used up.
        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            Console.WriteLine("[ads] rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CustomNativeTemplateAd { }
}
