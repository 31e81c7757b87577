/*
 * Covers the menus around play: settings, the store with its stubbed purchases, pausing when the
 * app is left, the confirm dialog, and UIRoot's floating text, loading sign and black fade. Tests
 * read static state such as Time.timeScale and GameDataManager flags, along with the lines the
 * host prints.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SettingsStopTimeToggleSoundAndShakeAndGoBack()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Setting");
        // Opening settings stops time, and closing them sets timeScale back to 1.
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("Sound");
        Assert.False(GameDataManager.IsSoundOn);
        Assert.True(Play.Shows("Sound [sound_off]"));
        Play.Tap("Shake");
        // Shake starts on, so the first tap turns it off silently and the second turns it back on
        // with a vibration. The notice sound plays at volume 0 because sound is now off.
        Assert.False(Play.Said("[Vibrate]"));
        Play.Tap("Shake");
        Assert.True(Play.Said("[Vibrate]"));
        Assert.True(Play.Said("[Sound] ui_notice volume 0"));
        Play.Tap("Close");
        Assert.Equal(1f, Time.timeScale);
        Play.Tap("Setting");
        Play.Tap("Back");
        Assert.True(Play.Open(WindowName.Window_Start));
        Assert.False(Play.Open(WindowName.Window_Setting));
    }

    [Fact]
    public void StoreShowsPricesAnswersUnpaidAndAPaidPurchaseSetsItsFlag()
    {
        Play.Start();
        Play.Tap("Store");
        // The stub store knows no price, so the price label stays empty.
        Assert.Equal("", Play.Window<Window_Store>(WindowName.Window_Store).m_RemoveAdPrice.text);
        Play.Tap("RemoveAds");
        Assert.True(Play.Shows("\"Purchase failed\""));
        Assert.False(GameDataManager.RemoveAd);
        // After the unpaid answer, the loading cover no longer catches taps.
        Assert.False(UIRoot.Instance.m_LoadingBg.raycastTarget);
        UnityPurchasing.PayPurchases(true);
        // PayPurchases sets a static flag, so it is reset in finally; this keeps later tests on
        // unpaid purchases even if the tap throws.
        try
        {
            Play.Tap("GetAllAnswers");
        }
        finally
        {
            UnityPurchasing.PayPurchases(false);
        }
        Assert.True(GameDataManager.GetAllAnswer);
        Assert.True(Play.Shows(LanguageManager.Instance.GetString(LanguageID.PurchaseSuccess)));
    }

    [Fact]
    public void APurchaseWithNoAnswerIn10SecondsGivesTheConnectionFailedDialog()
    {
        Play.Start();
        Play.Offline();
        Play.Tap("Store");
        Play.Tap("RemoveAds");
        Assert.True(UIRoot.Instance.m_LoadingBg.raycastTarget);
        // Offline, the store never answers. At 9 seconds nothing shows; at 10 seconds the
        // connection-failed dialog opens and the cover stops catching taps.
        Host.Wait(9f);
        Assert.False(Play.Open(WindowName.Window_CW));
        Host.Wait(1f);
        Assert.Equal(LanguageManager.Instance.GetString(LanguageID.NetErrorContent), Play.CW);
        Assert.False(UIRoot.Instance.m_LoadingBg.raycastTarget);
    }

    [Fact]
    public void LeavingTheAppOpensThePauseScreenUntilContinue()
    {
        Play.Start();
        // Leaving the app right after the start opens no pause screen. After 15 seconds it does,
        // with time stopped and the second banner shown.
        Host.Pause(true);
        Assert.False(Play.Open(WindowName.Window_Pause));
        Host.Wait(15f);
        Host.Pause(true);
        Assert.True(Play.Open(WindowName.Window_Pause));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Said("[AdMob] banner YOUR_ADMOB_BANNER_MED2_ID shown"));
        // Coming back keeps the pause screen up and timeScale at 0 until Continue is tapped.
        Host.Pause(false);
        Assert.True(Play.Open(WindowName.Window_Pause));
        Assert.Equal(0f, Time.timeScale);
        Play.Tap("Continue");
        Assert.False(Play.Open(WindowName.Window_Pause));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseIsBlockedAfterAPurchaseAndNotShownOverTheResult()
    {
        Play.Start();
        Host.Wait(15f);
        Play.Tap("Store");
        Play.Tap("RemoveAds");
        // A pending purchase keeps the pause screen from opening, and so does an open failure
        // result.
        Host.Pause(true);
        Assert.False(Play.Open(WindowName.Window_Pause));
        Host.Pause(false);
        Play.Tap("Close");
        Play.Tap("Start");
        Play.Tap("Trap");
        Host.Wait(15f);
        Host.Pause(true);
        Assert.False(Play.Open(WindowName.Window_Pause));
        Assert.True(Play.Said("[Sound] ui_failed"));
    }

    [Fact]
    public void TheConfirmDialogShowsOkOrYesNoWithTheirTextsAndCallbacks()
    {
        Play.Start(Play.Save("LevelNow", "1"));
        Play.Tap("Start");
        Play.Tap("Dog");
        Play.Tap("GetTip");
        var cw = Play.Window<Window_CW>(WindowName.Window_CW);
        Assert.True(cw.m_CWYNGo.activeSelf && !cw.m_CWOkGo.activeSelf);
        Assert.Equal(LanguageManager.Instance.GetString(LanguageID.BtnNo), cw.m_CWNoText.text);
        Play.Tap("No");
        Assert.False(Play.Open(WindowName.Window_CW));
        Assert.False(GameDataManager.IsAppraise);
        // Answering No prints nothing after the banner line.
        Assert.Equal("[AdMob] banner YOUR_ADMOB_BANNER_MED1_ID shown", Host.Lines[Host.Lines.Count - 1]);
        cw.ShowConnectionFailed();
        Assert.True(cw.m_CWOkGo.activeSelf && !cw.m_CWYNGo.activeSelf);
        Assert.Equal(LanguageManager.Instance.GetString(LanguageID.NetErrorTitle), cw.m_CWTitleText.text);
        // The connection-failed dialog shows only OK and sets no cancel callback.
        Assert.Null(cw.m_CancelCallback);
    }

    [Fact]
    public void UIRootFloatsTextSpinsTheLoadingSignAndFadesThroughBlack()
    {
        Play.Start();
        UIRoot.Instance.ShowFloatingText("Hello");
        Host.Wait(1f);
        Assert.True(Play.Shows("\"Hello\""));
        Host.Wait(1.1f);
        Assert.False(Play.Shows("\"Hello\""));
        UIRoot.Instance.ShowLoading();
        Assert.True(UIRoot.Instance.m_LoadingSign.enabled);
        UIRoot.Instance.CloseLoading();
        Assert.False(UIRoot.Instance.m_LoadingSign.enabled);
        string done = "";
        UIRoot.Instance.ShowBlack(false, () => done += "shown ");
        // The black fade calls back between 0.9 and 1.1 seconds, at full alpha. Hiding calls back
        // within 1.1 seconds, at alpha 0.
        Host.Wait(0.9f);
        Assert.Equal("", done);
        Host.Wait(0.2f);
        Assert.Equal(1f, UIRoot.Instance.m_LoadingBg.color.a);
        UIRoot.Instance.HideBlack(false, () => done += "hidden");
        Host.Wait(1.1f);
        Assert.Equal("shown hidden", done);
        Assert.Equal(0f, UIRoot.Instance.m_LoadingBg.color.a);
    }
}
