/*
 * Tests the result screen reached by tapping the trap on level one, along with its share, restart
 * and back buttons. Also tests the chain GetTip follows, which depends on saved flags and ad fill.
 * Hints go to answers already owned, then the rating prompt, then the watch-ad prompt, then ads
 * from two networks, and finally a notice that no ad is available.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
    [Fact]
    public void ResultScreenRestartsGoesBackAndShares()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Drawer");
        Play.Tap("Trap");
        Play.Tap("Share");
        // Sharing is checked only through captured lines: a screenshot file and an Android
        // activity call.
        Assert.True(Play.Said("[Screenshot] ScreenShot.jpg"));
        Assert.True(Play.Said("[Java] com.unity3d.player.UnityPlayer.currentActivity.startActivity"));
        Play.Tap("Restart");
        Assert.Equal(LevelName.Level1, Play.Level);
        // Restart must close the result window and set time back to normal speed.
        Assert.False(Play.Open(WindowName.Window_Result));
        Assert.Equal(1f, Time.timeScale);
        Play.Tap("Trap");
        Play.Tap("Back");
        Assert.True(Play.Open(WindowName.Window_Start));
        Assert.False(Play.Open(WindowName.Window_Bag));
        // Going back leaves no current level and clears the bag's busy items.
        Assert.Null(LevelManager.Instance.m_LevelNow);
        Assert.Empty(Play.Bag.m_BusyItems);
    }

    [Fact]
    public void OnTheFirstLevelTheHintComesAtOnceEvenBeforeAnyDialog()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Trap");
        Play.Tap("GetTip");
        Assert.True(Play.Open(WindowName.Window_Tip));
        Assert.False(Play.Said("Exception"));
    }

    [Fact]
    public void HintsGoThroughAnswersRatingThenTheWatchAdDialogThenAdsThenTheNotice()
    {
        Play.Start(Play.Save("LevelNow", "1", "GetAllAnswer", "True"));
        Play.Tap("Start");
        Play.Tap("Dog");
        Play.Tap("GetTip");
        Assert.True(Play.Open(WindowName.Window_Tip));
        Play.Tap("Close");
        // Only the in-memory flag is cleared, so the next GetTip falls through to the rating
        // prompt.
        GameDataManager.GetAllAnswer = false;
        Play.Tap("GetTip");
        Assert.Contains("Rate", Play.CW);
        Play.Tap("Yes");
        Assert.True(Play.Said("[OpenURL] https://store.example/app/like-game"));
        Assert.True(Play.Open(WindowName.Window_Tip) && GameDataManager.IsAppraise);
        Play.Tap("Close");
        Play.Tap("GetTip");
        // After rating, the watch-ad prompt appears, and the tip stays closed until Yes is tapped.
        Assert.Contains("ad", Play.CW);
        Assert.False(Play.Open(WindowName.Window_Tip));
        Play.Tap("Yes");
        Assert.True(Play.Said("[UnityAds] rewardedVideo finished"));
        Assert.True(Play.Open(WindowName.Window_Tip) && GameDataManager.IsTipAD);
        Play.Tap("Close");
        // With fill off on both networks, the next request is still rewarded through an AdMob
        // line. The request after that gets the AdLack text and no tip window.
        UnityEngine.Advertisements.Advertisement.Fill = GoogleMobileAds.Api.MobileAds.Fill = false;
        Play.Tap("GetTip");
        Assert.True(Play.Said("[AdMob] reward video rewarded"));
        Assert.True(Play.Open(WindowName.Window_Tip));
        Play.Tap("Close");
        Play.Tap("GetTip");
        Assert.Equal(LanguageManager.Instance.GetString(LanguageID.AdLack), Play.CW);
        Assert.False(Play.Open(WindowName.Window_Tip));
    }

    [Fact]
    public void TheTipWindowShowsTheLevelsHintWithTimeStopped()
    {
        Play.Start(Play.Save("GetAllAnswer", "True"));
        Play.Tap("Start");
        Play.Tap("Setting");
        Play.Tap("GetTip");
        var tip = Play.Window<Window_Tip>(WindowName.Window_Tip);
        Assert.Equal(LanguageManager.Instance.GetString("Level1"), tip.m_TipContent.text);
        Assert.StartsWith("Open the drawer", tip.m_TipContent.text);
        Assert.Equal(0f, Time.timeScale);
        // The second Close match shuts the tip window, leaving settings open with time still
        // stopped. The last Close resumes time.
        Play.Tap("Close", 2);
        Assert.False(Play.Open(WindowName.Window_Tip));
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("Close");
        Assert.Equal(1f, Time.timeScale);
    }
}
