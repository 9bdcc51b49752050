/*
 * Runs one persistent MonoBehaviour that starts several third-party ad SDKs, tracks which rewarded
 * videos, offer walls and interstitials are ready, and shows them on request. Start calls each
 * provider's init, OnEnable and OnDisable attach and detach the SDK callbacks, and those callbacks
 * fill or clear the cached ad handles and readiness flags that the run* methods check before
 * showing. Each run* method stores the call point and reward in shared fields first, so whichever
 * completion callback fires later reports them through the static videoViewed event. Offer-wall
 * payouts go out through offersComplete, and _lastVideoTime is stamped on several closes so
 * callers can space ads apart.
 */
using AdColony;
using FyberPlugin;
using NativeX.UnityPlugin;
using SA.Common.Pattern;
using Shifr;
using StartApp;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using appnext;
using Ad = FyberPlugin.Ad;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// Tags analytics events and selects the branch in ShowVideo; None is logged when no provider
    /// in a PlayVideoAd chain could show.
    /// </summary>
    public enum AdProviders
    {
        AdColony,
        Appnext,
        Vungle,
        Fyber,
        AppLovin,
        None

    }

    /// <summary>
    /// Offer-wall payouts passed to offersComplete use the Fyber, MyOffers and NativeX members.
    /// </summary>
    public enum AdType
    {
        Appnext,
        NativeX,
        Fyber,
        MyOffers,
        VideoMultiplier,
        VideoDoubleReward,
        VideoGift,
        VideoPeriodical
    }

    /// <summary>
    /// Interstitial is the point reported when an interstitial closes; Cool, Mega and Best tag
    /// offer-wall analytics for Fyber, MyOffers and NativeX.
    /// </summary>
    public enum CallPoint
    {
        Doubling,
        Gift,
        Ribbon,
        Boost,
        Super,
        Mega,
        Cool,
        Top,
        Best,
        Perfect,
        Amazing,
        Interstitial
    }

    private readonly string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
    private readonly string ADCOLONY_ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";
    
    private readonly string FYBER_APP_ID = "YOUR_FYBER_APP_ID";
    private readonly string FYBER_SECURITY_TOKEN = "YOUR_FYBER_SECURITY_TOKEN";

    private readonly string MYOFFERS_API_KEY = "YOUR_MYOFFERS_API_KEY";

    private readonly string NATIVEX_API_KEY = "YOUR_NATIVEX_API_KEY";

    private readonly string APPNEXT_INTERSTITIAL_PLACEMENT_ID = "YOUR_APPNEXT_INTERSTITIAL_PLACEMENT_ID";
    private readonly string APPNEXT_BANNER_KEY = "YOUR_APPNEXT_BANNER_KEY";
    private readonly string APPNEXT_REWARDED_VIDEO_KEY = "YOUR_APPNEXT_REWARDED_VIDEO_KEY";

    private readonly string APPLOVIN_API_KEY = "YOUR_ENCRYPTED_APPLOVIN_SDK_KEY";

    /// <summary>
    /// Together with _videoReward, this is set just before a video is shown and read by the
    /// completion callbacks. Only one pending video is tracked, so starting another overwrites the
    /// values the earlier one would report.
    /// </summary>
    private CallPoint _videoType;

    private readonly float _interstitialDelay = 2;
    /// <summary>
    /// Starts at DateTime.MinValue, so until the first ad closes the time elapsed since this value
    /// is very large.
    /// </summary>
    private DateTime _lastVideoTime = DateTime.MinValue;

    private CallPoint _interstitialPoint;

    /// <summary>
    /// Arguments are the call point, the reward and whether the view counts as completed.
    /// </summary>
    public static event Action<CallPoint, int, bool> videoViewed;
    /// <summary>
    /// Arguments are the offer-wall source and the payout amount.
    /// </summary>
    public static event Action<AdType, int> offersComplete;

    private int _videoReward;

    public DateTime LastVideoTime
    {
        get { return _lastVideoTime; }
    }

    private Interstitial _appnextInterstitial;
    private RewardedVideo _appnextRewardedVideo;
    /// <summary>
    /// Set by AppnextVideoLoaded and cleared when a video is shown, so it stays false until the
    /// next load callback arrives.
    /// </summary>
    private bool appnextVideoLoaded = false;
    /// <summary>
    /// Kept in step with the UM_AdManager load, fail and close callbacks.
    /// </summary>
    private bool interstitialAvalable = false;

    private NativeXAndroid nativeX;

    private InterstitialAd _adColonyAd;

    private Ad _fyberOfferwall;
    private Ad _fyberRewardedVideo;

    /// <summary>
    /// Updated only by Vungle's adPlayableEvent handler registered in initVungle.
    /// </summary>
    private bool isVungleAvailable = false;

    /// <summary>
    /// Assigned in Awake by the first instance; later instances remove themselves.
    /// </summary>
    private static AdsController _instance;
    public static AdsController Instance
    {
        get { return _instance; }
    }


    public string Keys
    {
        get
        {
            // Joins the configured ids into newline-separated text. The AppLovin key is not
            // included.
            return "\nADCOLONY: " + ADCOLONY_APP_ID + "\n" + ADCOLONY_ZONE_ID +
                "\n Fyber: " + FYBER_APP_ID + "\n" + FYBER_SECURITY_TOKEN +
                "\n MyOffers: " + MYOFFERS_API_KEY +
                "\n Nativex: " + NATIVEX_API_KEY +
                "\n Appnext: " + APPNEXT_INTERSTITIAL_PLACEMENT_ID + "\n " + APPNEXT_BANNER_KEY + "\n " + APPNEXT_REWARDED_VIDEO_KEY;

        }
    }

    private bool appnextFlag;

    /// <summary>
    /// When the flag is true, that provider's run method shows a "Provider is Offline" popup
    /// instead of playing, and isVideoAvailable treats Appnext as unavailable.
    /// </summary>
    public bool AppnextFlag
    {
        get { return appnextFlag; }
        set
        {
            // Writes take effect only in debug builds, so in release builds the flag keeps its
            // default of false and never blocks the provider. The other three flag setters follow
            // the same rule.
            if (Debug.isDebugBuild)
                appnextFlag = value;
        }
    }

    private bool fyberFlag;

    public bool FyberFlag
    {
        get { return fyberFlag; }
        set
        {
            if (Debug.isDebugBuild)
                fyberFlag = value;
        }
    }

    private bool vungleFlag;

    public bool VungleFlag
    {
        get { return vungleFlag; }
        set
        {
            if (Debug.isDebugBuild)
                vungleFlag = value;
        }
    }

    private bool adColonyFlag;

    public bool AdColonyFlag
    {
        get { return adColonyFlag; }
        set
        {
            if (Debug.isDebugBuild)
                adColonyFlag = value;
        }
    }

    private void Awake()
    {
        // Keeps the first instance across scene loads. Destroy(this) removes only the duplicate
        // component, not its GameObject.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance);
        }
        else
            Destroy(this);
    }

    private void Start()
    {
        // AdMob goes through UM_AdManager and is started only once; enableBannerAd makes the same
        // check.
        if (!UM_AdManager.IsInited)
        {
            initAdMob();
        }
        // Each provider init is independent. Appnext's rewarded video is created earlier, in
        // OnEnable, which Unity runs before Start.
        initAdColony();
        initFyber();
        initMyOffers();
        initNativeX();
        StartAppWrapper.init();
        initApplovin();
        initVungle();
        AppnextBannerInit();
    }

    void Update()
    {
    }

    void OnEnable()
    {
        FyberCallback.NativeError += OnNativeExceptionReceivedFromFyberSDK;

        FyberCallback.AdAvailable += OnFyberAdAvailable;
        FyberCallback.AdNotAvailable += OnFyberAdNotAvailable;
        FyberCallback.RequestFail += OnFyberRequestFail;
        FyberCallback.VirtualCurrencySuccess += OnFyberCurrencyResponse;
        FyberCallback.VirtualCurrencyError += OnFyberCurrencyErrorResponse;
        FyberCallback.AdStarted += OnFyberAdStarted;
        FyberCallback.AdFinished += OnFyberAdFinished;

        // Must run before the two delegate lines below, because it creates _appnextRewardedVideo.
        // Each enable creates a new instance, and OnDisable detaches only from the current one.
        InitAppnext();

        _appnextRewardedVideo.onAdLoadedDelegate += AppnextVideoLoaded;
        _appnextRewardedVideo.onVideoEndedDelegate += AppnextVideoPlayed;

        // Registers this GameObject's name with the SDK so its events can reach this object, where
        // onAppLovinEventReceived parses them.
        AppLovin.SetUnityAdListener(this.name);
        UM_AdManager.OnInterstitialClosed += UM_AdManager_OnInterstitialClosed;
        UM_AdManager.OnInterstitialLoaded += UM_AdManager_OnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += UM_AdManager_OnInterstitialLoadFail;

    }

    void OnDisable()
    {
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromFyberSDK;

        FyberCallback.AdAvailable -= OnFyberAdAvailable;
        FyberCallback.AdNotAvailable -= OnFyberAdNotAvailable;
        FyberCallback.RequestFail -= OnFyberRequestFail;
        FyberCallback.VirtualCurrencySuccess -= OnFyberCurrencyResponse;
        FyberCallback.VirtualCurrencyError -= OnFyberCurrencyErrorResponse;
        FyberCallback.AdStarted -= OnFyberAdStarted;
        FyberCallback.AdFinished -= OnFyberAdFinished;

        _appnextRewardedVideo.onAdLoadedDelegate -= AppnextVideoLoaded;
        _appnextRewardedVideo.onVideoEndedDelegate -= AppnextVideoPlayed;

        UM_AdManager.OnInterstitialClosed -= UM_AdManager_OnInterstitialClosed;
        UM_AdManager.OnInterstitialLoaded -= UM_AdManager_OnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= UM_AdManager_OnInterstitialLoadFail;
    }

    void OnApplicationPause(bool pause)
    {
        // Polls on resume (pause is false) for rewards earned outside the app, such as Fyber
        // currency and NativeX offer-wall payouts.
        if (!pause)
        {
            VirtualCurrencyRequester.Create().NotifyUserOnReward(false).Request();
            getNativeXRewards();
        }
    }

    /// <summary>
    /// Checks providers in a fixed order, and a later check can overwrite an earlier result.
    /// Example: AdColony is ready (true), then Vungle is available with vungleFlag set (false),
    /// Appnext is not loaded (unchanged, and a load starts), and AppLovin is not ready, so the
    /// method returns false. Fyber is not consulted. A loaded Appnext video with the flag set
    /// forces false, and a ready AppLovin video forces true last.
    /// </summary>
    public bool isVideoAvailable()
    {
        bool result = false;
        if (_adColonyAd != null && !_adColonyAd.Expired)
            result = !adColonyFlag;

        if (isVungleAvailable)
            result = !vungleFlag;

        if (_appnextRewardedVideo.isAdLoaded())
            if (!appnextFlag)
                result = true;
            else
                result = false;
        else
            _appnextRewardedVideo.loadAd();

        if (AppLovin.IsIncentInterstitialReady())
            result = true;

        return result;
    }

    /// <summary>
    /// Each call point tries its providers in its own order. The || short-circuit stops at the
    /// first run method that returns true. Call points without a case do nothing.
    /// </summary>
    public void PlayVideoAd(CallPoint point, int reward)
    {
        switch (point)
        {
            case CallPoint.Boost:
                {
                    // Boost never tries Fyber. On success it stamps the spacing timer, and on
                    // total failure it records an analytics event with AdProviders.None.
                    if (runAdcolony(point, reward) || runApplovinVideo(point, reward) || runAppnextVideo(point, reward))
                        _lastVideoTime = DateTime.Now;
                    else
                    {
                        Analytics.Instance.addVideoEvent(point, AdProviders.None);
                    }
                    break;
                }
            case CallPoint.Gift:
                {
                    // Gift is the only point here that tells the user when no video could play,
                    // and it does not stamp _lastVideoTime.
                    if (runApplovinVideo(point, reward) || runAdcolony(point, reward) || runFyberVideo(point, reward) || runAppnextVideo(point, reward))
                        Debug.Log("Video Played");
                    else
                        Toast.Instance.Show("No video avallible");
                    break;
                }
            case CallPoint.Ribbon:
                {
                    if (runAdcolony(point, reward) || runAppnextVideo(point, reward) || runApplovinVideo(point, reward) || runFyberVideo(point, reward))
                        _lastVideoTime = DateTime.Now;
                    else
                    {
                        Analytics.Instance.addVideoEvent(point, AdProviders.None);
                    }
                    break;
                }
            case CallPoint.Doubling:                                                   
                {
                    // Doubling does nothing visible when every provider fails.
                    if (runAdcolony(point, reward) || runApplovinVideo(point, reward) || runAppnextVideo(point, reward) || runFyberVideo(point, reward))
                        if (Debug.isDebugBuild)
                            Debug.Log("Doubling");
                    break;
                }
        }
    }

    public void ShowVideo(CallPoint point, AdProviders provider, int reward)
    {
        // Forces a single provider with no fallback. AdProviders.None matches no case and does
        // nothing.
        switch (provider)
        {
            case AdProviders.AdColony:
                {
                    if (runAdcolony(point, reward))
                        Debug.Log(this.name + " Adcolony");
                    else
                        Toast.Instance.Show("No video available");
                    break;
                }
            case AdProviders.Fyber:
                {
                    if (runFyberVideo(point, reward))
                        Debug.Log(this.name + " Fyber");
                    else
                        Toast.Instance.Show("No video available");
                    break;
                }
            case AdProviders.Vungle:
                {
                    if (runVungle(point, reward))
                        Debug.Log(this.name + " Vungle");
                    else
                        Toast.Instance.Show("No video available");
                    break;
                }
            case AdProviders.Appnext:
                {
                    if (runAppnextVideo(point, reward))
                        Debug.Log(this.name + "Appnext");
                    else
                        Toast.Instance.Show("No video available");

                    break;
                }
            case AdProviders.AppLovin:
                {
                    if (runApplovinVideo(point, reward))
                        Debug.Log(this.name + "Applovin");
                    else
                        Toast.Instance.Show("No video available");
                    break;
                }
        }
    }

    public bool runAppnextVideo(CallPoint point, int reward)
    {
        // Returns true only when the flag is off, the device is online and a video has been
        // loaded. The offline and flag paths show their message, then fall through to return
        // false.
        if (!appnextFlag)
            if (Utils.isOnline())
            {
                if (appnextVideoLoaded)
                {
                    _videoReward = reward;
                    _videoType = point;
                    // The next load starts right after showing. Because appnextVideoLoaded is
                    // cleared, a second call fails until AppnextVideoLoaded fires again. Analytics
                    // for Appnext is recorded later, in AppnextVideoPlayed.
                    _appnextRewardedVideo.showAd();
                    appnextVideoLoaded = false;
                    _appnextRewardedVideo.loadAd();
                    return true;
                }
                return false;
            }
            else
                AlertsController.Instance.showNoInternetAlert();
        else
            Singleton<UM_NotificationController>.Instance.ShowNotificationPoup(string.Empty, "Provider is Offline");
        return false;
    }

    public bool runFyberVideo(CallPoint point, int reward)
    {
        if (!fyberFlag)
        {
            if (Utils.isOnline())
            {
                // The cached Fyber Ad is used once. After Start it is cleared, and a new one
                // arrives only after OnFyberAdFinished requests again and OnFyberAdAvailable
                // stores the result.
                if (_fyberRewardedVideo != null)
                {
                    _videoReward = reward;
                    _videoType = point;
                    _fyberRewardedVideo.Start();
                    Analytics.Instance.addVideoEvent(point, AdProviders.Fyber);
                    _fyberRewardedVideo = null;
                    return true;
                }
                else
                    return false;
            }
            else
                AlertsController.Instance.showNoInternetAlert();
        }
        else
            Singleton<UM_NotificationController>.Instance.ShowNotificationPoup(string.Empty, "Provider is Offline");
        return false;
    }

    public bool runAdcolony(CallPoint point, int reward)
    {
        // Unlike the other run methods, this has no online check. When no ad is cached it requests
        // one and returns false, so a PlayVideoAd chain moves on to the next provider.
        if (!adColonyFlag)
        {
            if (_adColonyAd != null)
            {
                _videoReward = reward;
                _videoType = point;
                // The handle stays set after showing until the SDK's OnClosed or OnExpiring
                // callback clears it.
                Ads.ShowAd(_adColonyAd);
                Analytics.Instance.addVideoEvent(point, AdProviders.AdColony);
                return true;
            }
            else
                adColonyRequestAd();
            return false;
        }
        else
            Singleton<UM_NotificationController>.Instance.ShowNotificationPoup(string.Empty, "Provider is Offline!");
        return false;
    }

    public bool runApplovinVideo(CallPoint point, int reward)
    {
        // AppLovin has no disable flag or online check; readiness comes straight from the SDK. The
        // next load is triggered by the HIDDENREWARDED event.
        if (AppLovin.IsIncentInterstitialReady())
        {
            Analytics.Instance.addVideoEvent(point, AdProviders.AppLovin);
            _videoReward = reward;
            _videoType = point;
            AppLovin.ShowRewardedInterstitial();
            return true;
        }
        else return false;
    }

    public bool runVungle(CallPoint point, int reward)
    {
        if (!vungleFlag)
        {
            // isVungleAvailable is not cleared here; only the SDK's adPlayableEvent changes it.
            if (isVungleAvailable)
            {
                Analytics.Instance.addVideoEvent(point, AdProviders.Vungle);
                _videoReward = reward;
                _videoType = point;
                Vungle.playAdWithOptions(new Dictionary<string, object> { { "incentivized", false }, { "orientation", 6 } });
                return true;
            }
            else
                return false;
        }
        else
            Singleton<UM_NotificationController>.Instance.ShowNotificationPoup(string.Empty, "Provider is Offline");
        return false;
    }

    //OfferWall
    public void showNativeXOfferwall()
    {
        // Shows the STOREOPEN placement fetched by requestNativeX. Any payout is collected later
        // by getNativeXRewards on app resume.
        if (Utils.isOnline())
        {
            if (!NativeXPlugin.ShowAd(NativeXAdPlacement.STOREOPEN, true))
            {

            }
        }
        else
            AlertsController.Instance.showNoInternetAlert();
    }

    public void ShowFyberOfferWall()
    {
        if (Utils.isOnline())
        {
            // Does nothing when no offer wall is cached. The handle is consumed here, and
            // OnFyberAdFinished requests the next one.
            if (_fyberOfferwall != null)
            {
                _fyberOfferwall.Start();
                _fyberOfferwall = null;
            }
        }
        else
            AlertsController.Instance.showNoInternetAlert();
    }

    public void showMyOfferOfferwall()
    {
        // Payouts from this wall arrive through MyOffersSDK_OnRewards.
        if (Utils.isOnline())
            MyOffersSDK.showOfferWall();
        else
            AlertsController.Instance.showNoInternetAlert();
    }


    //Interstitial
    public void enableBannerAd()
    {
        // Each call creates and shows a new smart banner anchored at the bottom center.
        if (!UM_AdManager.IsInited)
        {
            initAdMob();
        }

        int bannerID = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        UM_AdManager.ShowBanner(bannerID);
    }

    public bool showInterstitial(CallPoint point)
    {
        bool result = false;
        // Returns true once the interstitial is handed to the wait alert, which later calls
        // showInterstitialBanner; it does not confirm the ad appeared.
        if (isInterstitialAvalable())
        {
            _interstitialPoint = point;
            Analytics.Instance.addInterstitialEvent(point, Analytics.AnalyticsValue.Impression);
            AlertsController.Instance.showWaitAlert(showInterstitialBanner);
            result = true;
        }

        // The spacing timer is stamped even when nothing was shown, so a refused attempt also
        // restarts the interval.
        _lastVideoTime = DateTime.Now;
        return result;
    }

    public bool isInterstitialAvalable()
    {
        return interstitialAvalable;
    }

    void showInterstitialBanner()
    {
        UM_AdManager.ShowInterstitialAd();
    }


    /// <summary>
    /// Loads the first interstitial. The loaded and fail handlers are attached in OnEnable, which
    /// runs before Start, so this first result is caught.
    /// </summary>
    private void initAdMob()
    {
        UM_AdManager.Init();
        UM_AdManager.LoadInterstitialAd();
    }

    private void initNativeX()
    {
        // The STOREOPEN fetch starts right after initialization so the offer wall is ready when
        // requested.
        nativeX = new NativeXAndroid(NATIVEX_API_KEY);
        NativeXPlugin.Initialize(nativeX, null);
        requestNativeX();
    }

    private void initMyOffers()
    {
        MyOffersSDK.init(MYOFFERS_API_KEY, string.Empty);
        // Attaches the payout handler once per Start.
        MyOffersSDK.OnRewards += MyOffersSDK_OnRewards;
    }

    private void initVungle()
    {
        // Both handlers are lambdas, so they cannot be detached in OnDisable and stay attached for
        // the life of the object.
        Vungle.adPlayableEvent += (bool isAdAvailable) =>
        {
            isVungleAvailable = isAdAvailable;
            if (isAdAvailable)
                Debug.Log("An ad is ready to show!");
            else
                Debug.Log("No ad is available at this moment.");
        };
        Vungle.onAdFinishedEvent += (AdFinishedEventArgs args) =>
        {
            // The finish is reported, and the timer stamped, only when something is subscribed to
            // videoViewed. IsCompletedView lets listeners withhold the reward for a skipped video.
            if (videoViewed != null)
            {
                _lastVideoTime = DateTime.Now;
                videoViewed(_videoType, _videoReward, args.IsCompletedView);
            }
        };
    }

    private void initFyber()
    {
        // The SDK must be started before the requests below. Their results arrive through the
        // FyberCallback handlers attached in OnEnable.
        Fyber.With(FYBER_APP_ID).WithSecurityToken(FYBER_SECURITY_TOKEN).Start();
        fyberOfferWallRequest();
        fyberVideoRequest();
    }

    private void InitAppnext()
    {
        // Loading starts immediately; completion is reported through onAdLoadedDelegate, which
        // OnEnable attaches right after this call.
        _appnextRewardedVideo = new RewardedVideo(APPNEXT_REWARDED_VIDEO_KEY);
        _appnextRewardedVideo.loadAd();
        Debug.Log("Appnext is send request");
    }

    private void initAdColony()
    {
        // Handlers are attached before Configure, so callbacks raised by configuration or the
        // first request are not missed.
        Ads.OnConfigurationCompleted += (List<Zone> zones_) =>
        {
            if ((zones_ == null) || (zones_.Count <= 0))
                Debug.Log("Configure Failed");
            else
                Debug.Log("Configure Succeeded.");
        };

        Ads.OnRequestInterstitial += (InterstitialAd ad_) =>
        {
            // Caches the ready ad for runAdcolony and isVideoAvailable.
            _adColonyAd = ad_;
        };
        Ads.OnRequestInterstitialFailed += () =>
        {
        };
        Ads.OnOpened += (InterstitialAd ad_) =>
        {
        };
        Ads.OnClosed += (InterstitialAd ad_) =>
        {
            // After a close, the next ad is requested at once. An expired ad is only dropped, and
            // no new request is made until runAdcolony finds the handle null.
            _adColonyAd = null;
            adColonyRequestAd();
            _lastVideoTime = DateTime.Now;
        };
        Ads.OnExpiring += (InterstitialAd ad_) =>
        {
            _adColonyAd = null;
        };
        Ads.OnIAPOpportunity += (InterstitialAd ad_, string iapProductId_, AdsIAPEngagementType engagement_) =>
        {
        };
        Ads.OnCustomMessageReceived += (string type, string message) =>
        {
        };
        // The completion flag from the SDK is passed through, so listeners decide whether to grant
        // the stored reward.
        Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) =>
        {
            if (videoViewed != null)
            {
                videoViewed(_videoType, _videoReward, success);
            }
        };

        Debug.Log("**** Configure ADC SDK ****");
        AppOptions appOptions = new AppOptions();
        appOptions.AdOrientation = AdOrientationType.AdColonyOrientationAll;

        // Only one zone is configured, and every request in this class uses it.
        string[] zoneIds = new string[] { ADCOLONY_ZONE_ID };
        Ads.Configure(ADCOLONY_APP_ID, appOptions, zoneIds);
        adColonyRequestAd();
    }

    private void AppnextBannerInit()
    {
        AppnextSDK.Instance.InitBanner(APPNEXT_BANNER_KEY, false);
        // Starts a coroutine that refreshes the banner every 60 seconds for as long as this object
        // exists.
        StartCoroutine(AppnextBannerRefresh(60));
    }

    private void initApplovin()
    {
        // The SDK key is the result of Shifr.Program.DeShifrovka applied to APPLOVIN_API_KEY,
        // Application.bundleIdentifier and the fixed arguments, so it depends on the app's bundle
        // identifier.
        AppLovin.SetSdkKey(Shifr.Program.DeShifrovka(APPLOVIN_API_KEY, Application.bundleIdentifier, "YOUR_KEY_PASSWORD", "SHA1", 2, "YOUR_KEY_IV", 256));
        AppLovin.InitializeSdk();
        // Preloads the first rewarded video; later reloads happen when the HIDDENREWARDED event
        // arrives.
        AppLovin.LoadRewardedInterstitial();

    }


    private void adColonyRequestAd()
    {
        AdOptions options = new AdOptions();
        Ads.RequestInterstitialAd(ADCOLONY_ZONE_ID, options);
    }

    private void fyberOfferWallRequest()
    {
        OfferWallRequester.Create().Request();
    }

    private void fyberVideoRequest()
    {
        // NotifyUserOnCompletion(false) is set on each request; rewards are taken from the
        // currency poll in OnFyberCurrencyResponse.
        RewardedVideoRequester.Create().NotifyUserOnCompletion(false).Request();
    }

    private void OnFyberAdStarted(Ad ad)
    {
        // Clears the cached handle as soon as an ad starts, including ads started elsewhere, so a
        // used Ad is never started twice.
        switch (ad.AdFormat)
        {
            case AdFormat.OFFER_WALL:
                {
                    _fyberOfferwall = null;
                    break;
                }
            case AdFormat.REWARDED_VIDEO:
                {
                    _fyberRewardedVideo = null;
                    break;
                }
        }
    }

    private void OnFyberAdFinished(AdResult result)
    {
        // A replacement is requested after every finish, whatever the result status.
        switch (result.AdFormat)
        {
            case AdFormat.OFFER_WALL:
                {
                    Debug.Log("Ofw closed with result: " + result.Status + "and message: " + result.Message);
                    fyberOfferWallRequest();
                    break;
                }
            case AdFormat.REWARDED_VIDEO:
                {
                    Debug.Log("Ofw closed with result: " + result.Status + "and message: " + result.Message);
                    fyberVideoRequest();
                    break;
                }
        }
    }

    public void OnNativeExceptionReceivedFromFyberSDK(string message)
    {
        Debug.LogError(message);
    }

    private void OnFyberAdAvailable(Ad ad)
    {
        // Stores the ready Ad for ShowFyberOfferWall or runFyberVideo; formats not listed are
        // ignored.
        switch (ad.AdFormat)
        {
            case AdFormat.OFFER_WALL:
                {
                    _fyberOfferwall = ad;
                    break;
                }

            case AdFormat.REWARDED_VIDEO:
                {
                    _fyberRewardedVideo = ad;
                    break;
                }
        }
    }

    private void OnFyberAdNotAvailable(AdFormat adFormat)
    {
        // Only the offer wall is re-requested here. An unavailable rewarded video leaves
        // _fyberRewardedVideo null until fyberVideoRequest runs again after a finished video.
        switch (adFormat)
        {
            case AdFormat.OFFER_WALL:
                {
                    _fyberOfferwall = null;
                    fyberOfferWallRequest();
                    break;
                }
        }
    }

    private void OnFyberRequestFail(RequestError error)
    {
    }

    public void OnFyberCurrencyResponse(VirtualCurrencyResponse response)
    {
        // The size of the currency delta decides the case. Example: delta 750 reports
        // offersComplete(Fyber, 750), delta 500 reports the pending video as completed, and delta
        // 300 is only logged. With no offersComplete subscriber, a delta above 500 is also only
        // logged.
        if (offersComplete != null && response.DeltaOfCoins > 500)
        {
            Analytics.Instance.offerwallEvent(CallPoint.Cool, Analytics.AnalyticsValue.Complete);
            offersComplete(AdType.Fyber, (int)response.DeltaOfCoins);
        }
        else if (videoViewed != null && response.DeltaOfCoins == 500)
        {
            videoViewed(_videoType, _videoReward, true);
        }
        Debug.Log("Delta of coins: " + response.DeltaOfCoins + ". Transaction ID: " + response.LatestTransactionId + ".\nCurreny ID: " + response.CurrencyId + ". Currency Name: " + response.CurrencyName);
    }

    public void OnFyberCurrencyErrorResponse(VirtualCurrencyErrorResponse vcsError)
    {
        Debug.Log(string.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}", vcsError.Type, vcsError.Code, vcsError.Message));
    }

    private void MyOffersSDK_OnRewards(OfferwallRewards rewards)
    {
        // One analytics event is sent per reward entry, while the total from getSumRewards goes
        // out in a single offersComplete call.
        if (offersComplete != null && rewards.rewards.Length > 0)
        {
            offersComplete(AdType.MyOffers, rewards.getSumRewards());
            for (int i = 0; i < rewards.rewards.Length; i++)
                Analytics.Instance.offerwallEvent(CallPoint.Mega, Analytics.AnalyticsValue.Complete);
        }
    }

    private void UM_AdManager_OnInterstitialLoadFail()
    {
        // Retries the load immediately after each failure.
        interstitialAvalable = false;
        UM_AdManager.LoadInterstitialAd();
    }

    private void UM_AdManager_OnInterstitialLoaded()
    {
        interstitialAvalable = true;
    }

    private void UM_AdManager_OnInterstitialClosed()
    {
        // Stamps the timer, reloads, and reports the closed interstitial as a completed view,
        // using EggController.PERIODICAL_VIDEO_REWARD as the reward.
        _lastVideoTime = DateTime.Now;
        interstitialAvalable = false;
        UM_AdManager.LoadInterstitialAd();
        if (videoViewed != null)
            videoViewed(CallPoint.Interstitial, EggController.PERIODICAL_VIDEO_REWARD, true);
    }

    private void requestNativeX()
    {
        NativeXPlugin.FetchAd(NativeXAdPlacement.STOREOPEN);
    }

    private void getNativeXRewards()
    {
        // Sums reward amounts as a double and truncates to int. Example: 2.5 + 3.7 = 6.2, so 6 is
        // reported. One analytics event is sent per reward.
        double totalReward = 0;
        if (NativeXPlugin.IsRewardAvailable())
        {
            NativeXReward[] arrRewards = NativeXPlugin.GetRewards();
            foreach (NativeXReward reward in arrRewards)
            {
                totalReward += reward.Amount;
                Analytics.Instance.offerwallEvent(CallPoint.Best, Analytics.AnalyticsValue.Complete);
            }
            offersComplete(AdType.NativeX, (int)totalReward);
        }
    }

    private IEnumerator AppnextBannerRefresh(int time)
    {
        // Each pass waits, refreshes, then yields a newly started copy of itself, so refreshes
        // repeat every time seconds as a chain of nested coroutines.
        yield return new WaitForSeconds(time);
        AppnextSDK.Instance.RefreshBanner(APPNEXT_BANNER_KEY);
        yield return StartCoroutine(AppnextBannerRefresh(time));
    }

    private void onAppnextInterstitialAdClicked(appnext.Ad ad)
    {
        Analytics.Instance.addInterstitialEvent(_interstitialPoint, Analytics.AnalyticsValue.Click);
    }

    private void AppnextVideoLoaded(appnext.Ad ad)
    {
        // An empty load result triggers another load at once, so loading repeats until an ad is
        // available.
        if (ad.isAdLoaded())
        {
            Debug.Log("Appnext Video Loaded");
            appnextVideoLoaded = true;
        }
        else
            _appnextRewardedVideo.loadAd();
    }

    private void AppnextVideoPlayed(Video ad)
    {

        Debug.Log("Appnext vide Viewed");
        // Analytics is always tagged Gift, whatever _videoType holds, and the view is always
        // reported as completed.
        Analytics.Instance.addVideoEvent(CallPoint.Gift,AdProviders.Appnext);
        videoViewed(_videoType, _videoReward, true);
    }

    private void onAppLovinEventReceived(string ev)
    {
        // Events are matched by substring. A reward approval is split on '|' and its second field
        // is parsed as a double, so a message without that field, or with a non-numeric one,
        // throws before videoViewed is raised.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            string[] stringSeparators = new string[] { "|" };
            String[] packet = ev.Split(stringSeparators, StringSplitOptions.None);

            Double revenue = double.Parse(packet[1]);

            if (videoViewed != null)
            {
                videoViewed(_videoType, _videoReward, true);
            }
        }
        else if (ev.Contains("LOADEDREWARDED")) // An ad was successfully loaded
        {
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // A hidden rewarded video stamps the spacing timer and preloads the next one, which is
            // what keeps runApplovinVideo supplied.
            _lastVideoTime = DateTime.Now;
            AppLovin.LoadRewardedInterstitial();
        }
    }

}
