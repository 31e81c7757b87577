/*
 * Tests the start screen built by Play.Start. Covers title and card text per system language, the
 * music, store and ad setup at launch, and browsing cards limited by LevelNow. Also covers hidden
 * debug buttons that unlock levels, remove ads, give answers, show a log console and delete the
 * save.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheStartScreenInTheSystemLanguageWithMusicStoreAndAds()
    {
        Play.Start();
        Assert.True(Play.Shows("Title [title2]"));
        Assert.Equal("Text \"Exam 1\"", Play.TopCard());
        Assert.True(Play.Said("[Sound] bgm_main volume 1 loop"));
        // No price is loaded for remove_ad, so an empty string is expected, and both AdMob
        // mediation flags are set at launch.
        Assert.Equal("", IAPManager.Instance.GetProdectPrice("remove_ad"));
        Assert.True(AdManager.Instance.m_LoadedAdMobMed1);
        Assert.True(AdManager.Instance.m_LoadedAdMobMed2);
    }

    [Fact]
    public void BrowsingGoesBackToTheFirstLevelAndForwardOnlyToTheUnlockedOne()
    {
        // With LevelNow 2 the top card is Exam 3, the next level to play, and Next cannot go
        // beyond it.
        Play.Start(Play.Save("LevelNow", "2"));
        Assert.Equal("Text \"Exam 3\"", Play.TopCard());
        Assert.False(Play.CanTap("Next"));
        Play.Tap("Pre");
        Assert.Equal("Text \"Exam 2\"", Play.TopCard());
        Play.Tap("Pre");
        Assert.Equal("Text \"Exam 1\"", Play.TopCard());
        Assert.False(Play.CanTap("Pre"));
        Play.Tap("Next");
        Assert.Equal("Text \"Exam 2\"", Play.TopCard());
        Play.Tap("Start");
        Assert.Equal(LevelName.Level2, Play.Level);
    }

    [Fact]
    public void WhenEveryLevelIsClearedTheLastOneShows()
    {
        // With LevelNow 7 the card stays at Exam 7 and that level still starts.
        Play.Start(Play.Save("LevelNow", "7"));
        Assert.True(Play.Shows("\"Exam 7\""));
        Play.Tap("Start");
        Assert.Equal(LevelName.Level7, Play.Level);
    }

    [Fact]
    public void TheSystemLanguagePicksTheTextColumnAndTheTitle()
    {
        Play.Start(null, SystemLanguage.Japanese);
        Assert.True(Play.Shows("Title [title3]"));
        Assert.True(Play.Shows("\"第1問\""));
        // An unknown ID returns null and logs an error. Putting that null into a card leaves only
        // "Text" for TopCard.
        Assert.Null(LanguageManager.Instance.GetString("NoSuchText"));
        Assert.True(Play.Said("[Error] ID = NoSuchText Language Not Found"));
        Play.Window<Window_Start>(WindowName.Window_Start).m_ExamText[0].text = LanguageManager.Instance.GetString("NoSuchText");
        Assert.Equal("Text", Play.TopCard());
    }

    [Fact]
    public void HiddenDebugButtonsUnlockClearLogRemoveAdsAndGiveAnswers()
    {
        Play.Start();
        // The debug buttons are hidden until the second m_AndroidGo object is activated.
        Play.Window<Window_Start>(WindowName.Window_Start).m_AndroidGo[1].SetActive(true);
        Play.Tap("DebugUnlock");
        Assert.Equal(7, GameDataManager.LevelNow);
        Assert.True(Play.Shows("Thanks for playing!"));
        Play.Tap("DebugRemoveAd");
        Play.Tap("DebugAnswers");
        Assert.True(GameDataManager.RemoveAd && GameDataManager.GetAllAnswer);
        Play.Tap("DebugConsole");
        Debug.Log("hello console");
        // After DebugConsole, Debug.Log output appears in the shown GUI.
        Assert.Contains("[GUI] Log: hello console", Host.Show());
        Play.Tap("DebugClear");
        // DebugClear deletes the Setting file from the save folder.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Setting")));
    }
}
