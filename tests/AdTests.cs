/*
 * Checks the ad flow. Each test starts the game through Play, taps objects by name, advances
 * simulated time with Host.Wait, and asserts on the lines the ad stubs print, such as "[AdMob]
 * ..." and "[UnityAds] ...". Advertisement.Fill and the internet reachability are the switches
 * that leave a network without an ad or put the device offline.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests
{
    [Fact]
    public void BannersShowOnTheResultScreenAndRewardAdsFallBackToAdMob()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Trap");
        Assert.True(Play.Said("[AdMob] banner YOUR_ADMOB_BANNER_MED1_ID shown"));
        // With Fill off, the reward still arrives, through AdMob, and no line starting with
        // [UnityAds] is printed.
        Advertisement.Fill = false;
        bool rewarded = false;
        AdManager.Instance.ShowRewardAd(() => rewarded = true);
        Host.Wait(0.5f);
        Assert.True(rewarded);
        Assert.True(Play.Said("[AdMob] reward video rewarded"));
        Assert.False(Play.Said("[UnityAds]"));
    }

    [Fact]
    public void InSimplifiedChineseByteDanceIsAskedFirstAndShowsNothing()
    {
        // In Simplified Chinese the ByteDance call comes first, yet the AdMob banner is still
        // shown and the reward still ends through Unity Ads.
        Play.Start(null, SystemLanguage.ChineseSimplified);
        Play.Tap("Start");
        Play.Tap("Trap");
        Assert.True(Play.Said("[Java] com.unity3d.player.UnityPlayer.currentActivity.ShowBanner(YOUR_BYTEDANCE_MED1_ID)"));
        Assert.True(Play.Said("[AdMob] banner YOUR_ADMOB_BANNER_MED1_ID shown"));
        AdManager.Instance.ShowRewardAd();
        Host.Wait(0.5f);
        Assert.True(Play.Said("[Java] com.unity3d.player.UnityPlayer.currentActivity.ShowRewardVideo(YOUR_BYTEDANCE_REWARD_VIDEO_ID)"));
        Assert.True(Play.Said("[UnityAds] rewardedVideo finished"));
    }

    [Fact]
    public void AFailedLoadRetriesAfter3Then6Then12Seconds()
    {
        Play.Start(online: false);
        Assert.False(AdManager.Instance.m_LoadedAdMobMed1);
        string reload = "[AdMob] banner YOUR_ADMOB_BANNER_MED1_ID hidden";
        Assert.Equal(1, Play.Count(reload));
        // Cumulative waits of 1.9, 2.2, 7.9, 8.2, 19.9 and 20.2 seconds put one check just before
        // and one just after each retry, so the second, third and fourth loads fall about 6 and
        // then 12 seconds apart.
        foreach (var (seconds, loads) in new[] { (1.9f, 1), (0.3f, 2), (5.7f, 2), (0.3f, 3), (11.7f, 3), (0.3f, 4) })
        {
            Host.Wait(seconds);
            Assert.Equal(loads, Play.Count(reload));
        }
        // Once the device is back online, a retry within the next 24 seconds loads the banner.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Wait(24f);
        Assert.True(AdManager.Instance.m_LoadedAdMobMed1);
    }

    [Fact]
    public void InterstitialsWaitFor180SecondsBetweenThemAndNeverShowAfterRemoveAds()
    {
        Play.Start();
        Play.Tap("Start");
        AdManager.Instance.ShowInter();
        Host.Wait(0.5f);
        Assert.False(Play.Said("[UnityAds] video"));
        // After 180 seconds the spacing allows an interstitial, yet RemoveAd still blocks it.
        Host.Wait(180f);
        GameDataManager.RemoveAd = true;
        AdManager.Instance.ShowInter();
        Host.Wait(0.5f);
        Assert.False(Play.Said("[UnityAds] video"));
        GameDataManager.RemoveAd = false;
        Advertisement.Fill = false;
        AdManager.Instance.ShowInter();
        Host.Wait(0.5f);
        Assert.True(Play.Said("[AdMob] interstitial started"));
        AdManager.Instance.ShowInter();
        Host.Wait(0.5f);
        // The count covers the lines of both networks, so it shows that the second call, only half
        // a second later, showed nothing.
        Assert.Equal(1, Play.Count("interstitial started"));
    }

    [Fact]
    public void OfflinePastTheThirdLevelTheNoNetworkNoticeStaysUp()
    {
        Play.Start(Play.Save("LevelNow", "2"));
        Play.Offline();
        Host.Wait(0.5f);
        // With 2 levels saved, going offline alone opens no notice.
        Assert.False(Play.Open(WindowName.Window_CW));
        // Raising LevelNow to 3 while offline brings up the notice within half a second, with no
        // tap needed.
        GameDataManager.LevelNow = 3;
        Host.Wait(0.5f);
        Assert.Equal(LanguageManager.Instance.GetString(LanguageID.NetLack), Play.CW);
        // Tapping OK leaves the notice open.
        Play.Tap("OK");
        Assert.True(Play.Open(WindowName.Window_CW));
    }
}
