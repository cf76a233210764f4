using System;
using GoogleMobileAds.Api;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Google Mobile Ads: a bottom banner, an interstitial and a rewarded video. Banner and
/// interstitial are shown only while SaveGameData.AdsEnabled is set.
/// </summary>
[DisallowMultipleComponent]
public class AdController : MonoBehaviour
{
    #region Serialized Field

    [TitleGroup("Android Ad Unit Info")]
    [SerializeField]
    private string _androidBannerAdUnitId;

    [SerializeField]
    private string _androidInterstitialAdUnitId;

    [SerializeField]
    private string _androidRewardBasedVideoAdUnitId;

    [TitleGroup("iOS Ad Unit Info")]
    [SerializeField]
    private string _iOSBannerAdUnitId;

    [SerializeField]
    private string _iOSInterstitialAdUnitId;

    [SerializeField]
    private string _iOSRewardBasedVideoAdUnitId;

    #endregion

    #region Nested Type

    public enum RewardBasedVideoAdType
    {
        Item,
        GameContinue
    }

    #endregion

    #region Environment

    public static AdController Instance;

    // The confirm screen promises this many coins for a watched video.
    private const int RewardBasedVideoAdItemCoinAmount = 50;

    private BannerView _bannerView;
    private InterstitialAd _interstitialAd;
    private RewardBasedVideoAd _rewardBasedVideoAd;
    private RewardBasedVideoAdType _rewardBasedVideoAdType;

    #endregion

    #region MonoBehaviour Message

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        // The rewarded video is one SDK-wide object, so only the kept instance listens to it.
        _rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        _rewardBasedVideoAd.OnAdFailedToLoad += HandleAdFailedToLoad;
        _rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        _rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
    }

    private void Start()
    {
        // Offline these loads fail and are tried again by CheckInternetConnectionAndRequest.
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    private void OnDestroy()
    {
        if (_rewardBasedVideoAd == null)
            return;

        _rewardBasedVideoAd.OnAdFailedToLoad -= HandleAdFailedToLoad;
        _rewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        _rewardBasedVideoAd.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    #endregion

    #region Banner

    /// <summary>
    /// The first call requests the banner, which shows itself once loaded; later calls show it
    /// again. A banner that failed to load is requested again on the next call.
    /// </summary>
    public void DisplayBanner()
    {
        if (!SaveGameController.Instance.SaveGameData.AdsEnabled)
            return;

        if (_bannerView == null)
        {
            RequestBanner();
            return;
        }

        _bannerView.Show();
    }

    public void HideBanner()
    {
        if (_bannerView != null)
            _bannerView.Hide();
    }

    private void RequestBanner()
    {
        _bannerView = new BannerView(AdUnitId(_androidBannerAdUnitId, _iOSBannerAdUnitId), AdSize.SmartBanner, AdPosition.Bottom);
        _bannerView.OnAdFailedToLoad += HandleBannerFailedToLoad;
        _bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    private void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Banner ad failed to load: " + args.Message);

        _bannerView.Destroy();
        _bannerView = null;
    }

    #endregion

    #region Interstitial

    /// <summary>
    /// Shown only once the ad delay counter, counted down by UIGameOver, has reached 0.
    /// </summary>
    public void DisplayInterstitial()
    {
        if (!SaveGameController.Instance.SaveGameData.AdsEnabled)
            return;

        if (SaveGameController.Instance.SaveGameData.AdDelayCounter > 0)
            return;

        if (_interstitialAd != null && _interstitialAd.IsLoaded())
            _interstitialAd.Show();
    }

    /// <summary>
    /// An interstitial can be shown only once, so every request makes a new one.
    /// </summary>
    private void RequestInterstitial()
    {
        if (_interstitialAd != null)
            _interstitialAd.Destroy();

        _interstitialAd = new InterstitialAd(AdUnitId(_androidInterstitialAdUnitId, _iOSInterstitialAdUnitId));
        _interstitialAd.OnAdFailedToLoad += HandleAdFailedToLoad;
        _interstitialAd.LoadAd(new AdRequest.Builder().Build());
    }

    #endregion

    #region Reward Based Video

    public bool IsRewardBasedVideoAdLoaded()
    {
        return _rewardBasedVideoAd.IsLoaded();
    }

    /// <summary>
    /// The type is kept until the reward arrives, which then pays it out.
    /// </summary>
    public void DisplayRewardBasedVideo(RewardBasedVideoAdType rewardBasedVideoAdType)
    {
        if (!GameController.Instance.CheckInternetAvailability())
        {
            FindObjectOfType<UIInfo>().FailedInternetConnection();
            return;
        }

        if (!_rewardBasedVideoAd.IsLoaded())
        {
            FindObjectOfType<UIInfo>().FailedToLoadRewardBasedVideoAd();
            return;
        }

        _rewardBasedVideoAdType = rewardBasedVideoAdType;
        _rewardBasedVideoAd.Show();
    }

    private void RequestRewardBasedVideo()
    {
        _rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), AdUnitId(_androidRewardBasedVideoAdUnitId, _iOSRewardBasedVideoAdUnitId));
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (_rewardBasedVideoAdType == RewardBasedVideoAdType.Item)
        {
            SaveGameController.Instance.SaveGameData.Coin = SaveGameController.Instance.SaveGameData.Coin + RewardBasedVideoAdItemCoinAmount;
            FindObjectOfType<UIViewCoin>().UpdateCoinText(0.25f);
            SaveGameController.Instance.SaveGame();
        }
        else if (_rewardBasedVideoAdType == RewardBasedVideoAdType.GameContinue)
        {
            // UIGameContinue.Yes has already marked the choice, so closing it does not lead to game
            // over.
            FindObjectOfType<UIController>().UIHide();
            FindObjectOfType<UIGameContinue>().GameContinue();
        }
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // A shown video is used up, so the next one is loaded now.
        RequestRewardBasedVideo();
    }

    #endregion

    #region Helper

    /// <summary>
    /// Checks the connection first, so nothing is requested offline.
    /// </summary>
    public void CheckInternetConnectionAndRequest()
    {
        if (!GameController.Instance.CheckInternetAvailability())
            return;

        if (_interstitialAd == null || !_interstitialAd.IsLoaded())
            RequestInterstitial();

        if (!_rewardBasedVideoAd.IsLoaded())
            RequestRewardBasedVideo();
    }

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Ad failed to load: " + args.Message);
    }

    /// <summary>
    /// The editor and the other platforms use the Android ids, as GameController does for store
    /// URLs.
    /// </summary>
    private string AdUnitId(string androidAdUnitId, string iOSAdUnitId)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return iOSAdUnitId;

        return androidAdUnitId;
    }

    #endregion
}
