/*
 * Checks how MacroAdsManager turns the stub ad network's events into its own callbacks. Stub
 * events arrive on later frames, so tests run frames between calls and checks. Going offline
 * through Application.internetReachability makes loads fail.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MacroAdsManagerTests : WorldTest
{
    private static MacroAdsManager Ads { get { return MacroAdsManager.Instance; } }

    [Fact]
    public void BannerShowsOnceClosesAndGivesItsLoadedHeight()
    {
        Start("Home");
        int shown = 0, closed = 0, callbacks = 0;
        MacroAdsManager.onBannerShown = () => shown++;
        MacroAdsManager.onBannerClosed = () => closed++;
        // The 320 by 50 banner at the stub's density of 3 gives 50 × 3 = 150 pixels, already known
        // before any show.
        Assert.Equal(150, Ads.GetBannerHeight());

        Ads.ShowBanner();
        // A second show while the banner is up does not raise onBannerShown again, but its
        // callback still runs.
        Ads.ShowBannerWithCallback(() => callbacks++);
        Assert.Equal((1, 1), (shown, callbacks));
        Ads.HideBanner();
        Assert.Equal(1, closed);
        Ads.ShowBannerWithCallback(() => callbacks++);
        Assert.Equal((2, 2), (shown, callbacks));
    }

    [Fact]
    public void InterstitialCallbackRunsOnceAfterTheAdAndAtOnceOffline()
    {
        Start("Home");
        int calls = 0;

        Ads.ShowInterstitialWithCallback(() => calls++);
        Assert.Equal(0, calls);
        // Load, opening and closing each take a later frame, so ten frames are enough. The next
        // 300 frames prove the callback does not run twice.
        Engine.RunFrames(10);
        Assert.Equal(1, calls);
        Engine.RunFrames(300);
        Assert.Equal(1, calls);

        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, the load fails and the callback runs within the call, with no frames run.
        Ads.ShowInterstitialWithCallback(() => calls++);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void RewardedCompletesWhenWatchedNotWhenClosedEarlyAndDropsASecondCall()
    {
        Start("Home");
        string result = "";

        Ads.ShowRewarded(() => result += "complete ", () => result += "incomplete ");
        // Issued while the first video is still pending, this call is dropped, and neither of its
        // callbacks runs.
        Ads.ShowRewarded(() => result += "dropped ", () => result += "dropped ");
        Engine.RunFrames(30);
        // closeEarly makes the stub skip OnAdRewarded, so the third video ends incomplete.
        RewardBasedVideoAd.closeEarly = true;
        Ads.ShowRewarded(() => result += "complete ", () => result += "incomplete ");
        Engine.RunFrames(30);

        Assert.Equal("complete incomplete ", result);
    }

    [Fact]
    public void RewardedThatFailsToLoadEndsIncompleteAndFreesTheNextCall()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Start("Home");
        int incomplete = 0;

        Ads.ShowRewarded(() => { }, () => incomplete++);
        // The loading screen stays up while the rewarded ad loads and goes away once the failure
        // is handled.
        Assert.True(Engine.FindAny("LoadingScreen").activeSelf);
        Engine.RunFrames(30);
        Assert.Equal(1, incomplete);
        Assert.False(Engine.FindAny("LoadingScreen").activeSelf);

        Ads.ShowRewarded(() => { }, () => incomplete++);
        Engine.RunFrames(30);
        Assert.Equal(2, incomplete);
    }
}
