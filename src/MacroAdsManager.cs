/*
 * Runs as a single persistent object that loads, shows and reloads Google Mobile Ads
 * interstitials, rewarded videos and a bottom banner. Start initializes the SDK and requests all
 * three; the SDK handlers then set flags that coroutines poll with WaitUntil to decide when to
 * show an ad or run a caller's callback. The interstitial and banner entry points skip their work,
 * or go straight to the callback, when the player has NoAds, while the rewarded path does not
 * check it. After an interstitial or rewarded ad closes a new one is requested so the next call
 * can show immediately, and noAdAfterOnPause is raised whenever an ad is about to show or the
 * banner is opened.
 */
using UnityEngine;
using System;
using System.Collections;
using GoogleMobileAds.Api;

public class MacroAdsManager : MonoBehaviour
{

    public static MacroAdsManager Instance = null;

    private const string appId = "YOUR_ADMOB_APP_ID";
    private const string adInterstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private const string adRewardedId = "YOUR_REWARDED_AD_UNIT_ID";
    private const string bannerId = "YOUR_BANNER_AD_UNIT_ID";

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewarded;
    private BannerView banner;
    /// <summary>
    /// Set by the interstitial load handler and cleared on every new request;
    /// ShowInterstitialWhenReady polls it.
    /// </summary>
    private bool _interstitialLoaded = false;
    /// <summary>
    /// Set when the rewarded ad closes or fails to load, and polled by ShowAdmobRewarded for both
    /// its waits.
    /// </summary>
    private bool RewardedHidden = false;
    private bool RewardedCompleted = false;

    /// <summary>
    /// Only GetBannerHeight reads it; RequestBanner clears it and the load handler sets it.
    /// </summary>
    public bool IsBannerLoaded = false;
    public bool IsBannerOnScreen = false;
    private bool bannerShowRequested = false;

    public bool CanShowBanner = true;

    /// <summary>
    /// Set when the interstitial closes or fails to load, ending the wait in
    /// ShowInterstitialWithCallbackCoroutine early.
    /// </summary>
    private bool InterstitialCallbackReceived = false;

    /// <summary>
    /// Blocks overlapping ShowRewarded calls; cleared at the end of the rewarded flow and on every
    /// level load.
    /// </summary>
    private bool loadingRewarded = false;
    [HideInInspector]
    public bool noAdAfterOnPause = false;
    [HideInInspector]
    public bool thirdPartyOnPause = false;

    private bool initialized = false;


    private bool MusicOn;
    private bool SoundsOn;

    /// <summary>
    /// Static events raised when the banner is shown, hidden or fails to load.
    /// </summary>
    public static Action onBannerShown;
    public static Action onBannerClosed;

    /// <summary>
    /// Read live from the player on every call, so GameManager.Instance.player must exist before
    /// any ad method runs.
    /// </summary>
    public bool NoAds
    {
        get
        {
            return GameManager.Instance.player.GetNoAds();
        }
    }

    /// <summary>
    /// A duplicate destroys itself and is disabled at once, which keeps its Start from running and
    /// registering a second set of ad handlers.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            bannerShowRequested = false;
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            this.enabled = false;
        }
    }


    /// <summary>
    /// The rewarded handlers are attached once to the shared RewardBasedVideoAd instance before its
    /// first load, and initialized is set last so waiting coroutines only continue once the
    /// requests exist.
    /// </summary>
    void Start()
    {
        MobileAds.Initialize(appId);

        RequestInterstitial();

        rewarded = RewardBasedVideoAd.Instance;
        rewarded.OnAdClosed += HandleRewardedClosed;
        rewarded.OnAdRewarded += HandleRewardedCompleted;
        rewarded.OnAdLoaded += HandleRewardedLoaded;
        rewarded.OnAdFailedToLoad += HandleRewardedFailedToLoad;
        rewarded.OnAdStarted += HandleRewardedStarted;

        AdRequest request = new AdRequest.Builder()
            .Build();
        rewarded.LoadAd(request, adRewardedId);


        RequestBanner();
        initialized = true;
    }


    public bool IsInitialized()
    {
        return initialized;
    }

    void OnInterstitialAdCallback()
    {

    }

    void OnAdStartedCallback()
    {

    }

    void OnLevelWasLoaded(int level)
    {
        // After any scene load ShowRewarded accepts a new request again, even if an earlier
        // rewarded flow has not finished.
        loadingRewarded = false;
    }

    public void ShowInterstitialOnStart()
    {
        if (!NoAds)
        {
            StartCoroutine(ShowInterstitialWhenReady());
        }
    }
    
    /// <summary>
    /// Waits for Start, then up to 3 seconds of real time, unaffected by Time.timeScale, for the
    /// interstitial to load. ShowInterstitial then shows it, or, if it is still not loaded, only
    /// requests a new one, so that call shows no ad.
    /// </summary>
    private IEnumerator ShowInterstitialWhenReady()
    {
        if (!NoAds)
        {
            yield return new WaitUntil(() => { return initialized; });
            float timeInitWaiting = Time.realtimeSinceStartup;
            yield return new WaitUntil(() => { return (_interstitialLoaded || (Time.realtimeSinceStartup - timeInitWaiting) >= 3.0f); });

            ShowInterstitial();
        }
    }


    public void ShowInterstitial()
    {
        if (!NoAds)
        {
            // Raised even when the ad is not loaded and nothing is shown.
            noAdAfterOnPause = true;

            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else
            {
                RequestInterstitial();
            }
        }
    }

    /// <summary>
    /// OnCallback runs once in every case: immediately in the editor, when offline or with NoAds,
    /// otherwise after the ad closes or fails to load, or after 3 seconds. That timer starts
    /// together with the load wait.
    /// </summary>
    public void ShowInterstitialWithCallback(Action OnCallback)
    {
        if (!NoAds && !Application.isEditor && Application.internetReachability != NetworkReachability.NotReachable)
        {
            noAdAfterOnPause = true;
            StartCoroutine(ShowInterstitialWithCallbackCoroutine(OnCallback));
        }
        else
        {
            OnCallback();
        }
    }

    private IEnumerator ShowInterstitialWithCallbackCoroutine(Action OnCallback)
    {
        InterstitialCallbackReceived = false;

        StartCoroutine(ShowInterstitialWhenReady());

        float initWait = Time.realtimeSinceStartup;
        yield return new WaitUntil(() => { return (InterstitialCallbackReceived || (Time.realtimeSinceStartup - initWait) >= 3.0f); });

        OnCallback();
    }

    /// <summary>
    /// With no banner object it requests a new one instead of showing anything; that banner is
    /// hidden as soon as it loads, because IsBannerOnScreen stays false. onBannerShown is raised in
    /// both branches.
    /// </summary>
    public void ShowBanner()
    {
        if (!NoAds)
        {
            if (!IsBannerOnScreen && CanShowBanner)
            {
                if (banner != null)
                {
                    IsBannerOnScreen = true;
                    banner.Show();
                }
                else
                {
                    RequestBanner();
                }

                if (onBannerShown != null)
                {
                    onBannerShown();
                }
            }
            else
            {
                Debug.Log("Banner already on display");
            }
        }
    }

    public void ShowBannerWithCallback(Action OnCallback)
    {
        if (!NoAds)
        {
            // A height of zero means the banner is not flagged as on screen, since
            // GetBannerDimensions returns an empty rect then. OnCallback runs in both branches,
            // but with NoAds neither branch runs and OnCallback is never called.
            if (GetBannerDimensions().height == 0.0f)
            {
                banner.Show();
                OnCallback();
                IsBannerOnScreen = true;

                if (onBannerShown != null)
                {
                    onBannerShown();
                }
            }
            else
            {
                OnCallback();
            }
        }
    }

    public void HideBanner()
    {
        if (!NoAds)
        {
            // Hides the banner even when it is not flagged as on screen, which the load handler
            // relies on; onBannerClosed fires only when the flag was set.
            banner.Hide();


            if (IsBannerOnScreen)
            {
                bannerShowRequested = false;
                IsBannerOnScreen = false;

                if (onBannerClosed != null)
                {
                    onBannerClosed();
                }
            }
        }
    }

    /// <summary>
    /// Returns an all-zero rect unless ads are on and the banner is flagged as on screen; otherwise
    /// the size comes from the SDK in pixels.
    /// </summary>
    public Rect GetBannerDimensions()
    {
        Rect bannerRect = new Rect(0, 0, 0, 0);

        if (!NoAds)
        {
            if (IsBannerOnScreen)
            {
                bannerRect = new Rect(0, 0, banner.GetWidthInPixels(), banner.GetHeightInPixels());
            }
        }

        return bannerRect;
    }

    /// <summary>
    /// Ignored while an earlier rewarded flow is running; otherwise exactly one of the two
    /// callbacks runs when the flow ends.
    /// </summary>
    public void ShowRewarded(Action OnAdComplete, Action OnAdIncomplete)
    {
        if (loadingRewarded)
        {
            return;
        }

        noAdAfterOnPause = true;
        loadingRewarded = true;

        StartCoroutine(ShowAdmobRewarded(OnAdComplete, OnAdIncomplete));
    }

    //INTERSTITIAL
    private void HandleOnAdLoaded(object sender, EventArgs args)
    {
        _interstitialLoaded = true;
        Debug.Log("Interstitial Loaded");
    }

    private void HandleOnAdOpened(object sender, EventArgs args)
    {
        OnInterstitialAdCallback();
    }

    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogError("OnAdFailed: " + args.Message);
        InterstitialCallbackReceived = true;
    }

    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        InterstitialCallbackReceived = true;
        PlayAudio();
        RequestInterstitial();
    }

    private void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {

    }
    //del INTERSTITIAL

    //REWARDED
    private void HandleRewardedLoaded(object sender, EventArgs args)
    {
        Debug.Log("Rewarded ad loaded.");    
    }

    private void HandleRewardedStarted(object sender, EventArgs args)
    {
        OnAdStartedCallback();
    }

    /// <summary>
    /// Setting RewardedHidden releases the waits in ShowAdmobRewarded, which then ends as
    /// incomplete because RewardedCompleted is false.
    /// </summary>
    private void HandleRewardedFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.LogError(args.Message);
        RewardedCompleted = false;
        RewardedHidden = true;
        SceneLoader.Instance.HideLoadingScreen();
    }

    private void HandleRewardedCompleted(object sender, Reward args)
    {
        RewardedCompleted = true;
    }

    /// <summary>
    /// A new rewarded ad is requested as soon as one closes, so the next ShowRewarded may find one
    /// already loaded.
    /// </summary>
    private void HandleRewardedClosed(object sender, EventArgs args)
    {
        RewardedHidden = true;
        PlayAudio();

        AdRequest request = new AdRequest.Builder()
            .Build();
        rewarded.LoadAd(request, adRewardedId);
    }

    /// <summary>
    /// The loading screen covers the wait for a loaded ad, which also ends when the load fails and
    /// the flow ends as incomplete. Both flags are reset before Show so an earlier ad's result
    /// cannot leak into this one.
    /// </summary>
    private IEnumerator ShowAdmobRewarded(Action OnAdComplete, Action OnAdIncomplete)
    {
        if (!rewarded.IsLoaded())
        {
            AdRequest request = new AdRequest.Builder()
                .Build();
            rewarded.LoadAd(request, adRewardedId);
        }
        
        

        RewardedHidden = false;
        RewardedCompleted = false;
        SceneLoader.Instance.ShowLoadingScreen(true);
        yield return new WaitUntil(() => { return rewarded.IsLoaded() || RewardedHidden; });

        rewarded.Show();
        yield return new WaitUntil(() => RewardedHidden);

        // Waits three frames after the close before reading RewardedCompleted, so a reward event
        // raised after the close is still counted.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (RewardedCompleted)
        {
            OnAdComplete();
        }
        else
        {
            OnAdIncomplete();
        }
        AdRequest request2 = new AdRequest.Builder()
            .Build();
        rewarded.LoadAd(request2, adRewardedId);
        // Cleared only after the callbacks have run, so a callback that calls ShowRewarded again
        // is ignored.
        loadingRewarded = false;
    }
    //del REWARDED

    //BANNER
    private void HandleOnBannerLoaded(object sender, EventArgs args)
    {
        // A freshly loaded banner is hidden at once, unless it was shown while it loaded. It
        // appears only through ShowBanner.
        IsBannerLoaded = true;
        if (!IsBannerOnScreen)
        {
            HideBanner();
        }
    }

    private void HandleOnBannerOpened(object sender, EventArgs args)
    {
        noAdAfterOnPause = true;
    }

    private void HandleOnBannerClosed(object sender, EventArgs args)
    {
        // RequestBanner destroys the closed banner and loads a new one, clearing IsBannerOnScreen
        // and IsBannerLoaded.
        RequestBanner();
    }

    private void HandleOnBannerFailedToLoad(object sender, EventArgs args)
    {
        // Reports the banner as closed so listeners can drop its space; IsBannerLoaded stays
        // false, and GetBannerHeight keeps returning its fallback.
        IsBannerOnScreen = false;

        if (onBannerClosed != null)
        {
            onBannerClosed();
        }
    }
    //del BANNER

    //REQUESTS
    void RequestInterstitial()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adInterstitialId);
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        _interstitialLoaded = false;

        AdRequest request = new AdRequest.Builder()
            .Build();
        interstitial.LoadAd(request);

    }

    /// <summary>
    /// The old banner is destroyed before the NoAds check, so with NoAds set a call removes any
    /// existing banner and creates none.
    /// </summary>
    public void RequestBanner()
    {
        IsBannerLoaded = false;

        if (banner != null)
        {
            IsBannerOnScreen = false;

            banner.Destroy();
        }

        if (NoAds)
        {
            return;
        }

        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        banner.OnAdClosed += HandleOnBannerClosed;
        banner.OnAdLoaded += HandleOnBannerLoaded;
        banner.OnAdOpening += HandleOnBannerOpened;
        banner.OnAdFailedToLoad += HandleOnBannerFailedToLoad;

        AdRequest request = new AdRequest.Builder()
            .Build();
        banner.LoadAd(request);
    }
    //del REQUESTS BANNER

    public float GetBannerHeight()
    {
        if (IsBannerLoaded)
        {
            return banner.GetHeightInPixels();
        }

        return 50;
    }

    void SilenceAudio()
    {
    }

    void PlayAudio()
    {
    }
}
