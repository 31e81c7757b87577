/*
 * Plays through the levels by tapping scene objects by name. Each test checks which level and
 * windows are open, what the bag holds, and which sound or ad lines were printed. Progress comes
 * from Play.Save, where LevelNow counts cleared levels: a save of 5 makes Start open Level6.
 * Offline play is switched on with Play.Offline, or by setting Application.internetReachability
 * directly.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void StartGameOpensTheLevelTheBagAndTheOverlay()
    {
        Play.Start();
        Play.Tap("Start");
        Assert.Equal(LevelName.Level1, Play.Level);
        Assert.True(Play.Open(WindowName.Window_Bag) && Play.Open(WindowName.Window_Common));
        Assert.False(Play.Open(WindowName.Window_Start));
    }

    [Fact]
    public void OfflineFromTheSixthLevelTheNetworkNoticeComesOnceInstead()
    {
        Play.Start(Play.Save("LevelNow", "5"));
        Play.Offline();
        Play.Tap("Start");
        // While offline at this point, the first Start opens no level and shows the support notice
        // instead. The second Start goes on to the level.
        Assert.Null(LevelManager.Instance.m_LevelNow);
        Assert.Contains("support us", Play.CW);
        Play.Tap("Start");
        Assert.Equal(LevelName.Level6, Play.Level);
    }

    [Fact]
    public void AGatedOperationNeedsItsItemDraggedOnItOrSelected()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Drawer");
        Assert.True(Play.Said("[Sound] ui_item"));
        Assert.True(Play.Bag.m_BusyItems[0].m_Icon.enabled);
        // Tapping the Door while the item is only in the bag does nothing; the item has to be
        // dragged onto it.
        Play.Tap("Door");
        Assert.False(Play.Open(WindowName.Window_Result));
        Assert.True(Host.Drag(Host.Find("BagItem")));
        Assert.True(Play.Bag.m_IsDragItemNow);
        Assert.True(Host.Drop(Host.Find("Door")));
        Host.Wait(0.5f);
        Assert.True(Play.Open(WindowName.Window_Result));
        Assert.Empty(Play.Bag.m_BusyItems);
    }

    [Fact]
    public void AnOperationAnimPlaysForwardThenBack()
    {
        Play.Start();
        Play.Tap("Start");
        var anim = Host.Find("Lamp").GetComponent<Animation>();
        Assert.True(Host.Tap(Host.Find("Lamp")));
        Assert.True(anim.isPlaying);
        Assert.Equal(1f, anim["LampAnim"].speed);
        Host.Wait(1f);
        Assert.False(anim.isPlaying);
        Assert.True(Host.Tap(Host.Find("Lamp")));
        Assert.True(anim.isPlaying);
        // The second tap replays the same clip at speed -1, running it backward.
        Assert.Equal(-1f, anim["LampAnim"].speed);
    }

    [Fact]
    public void BagItemsSelectOpenTheirCloseUpOrPopAndCloseAgain()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Note");
        Play.Tap("Box");
        Play.Tap("BagItem");
        Assert.True(Play.Shows("CSIcon [note_big]"));
        Play.Tap("CloseBig");
        Assert.Null(Play.Bag.m_SelectedItem);
        Assert.False(Play.Shows("note_big"));
        Play.Tap("BagItem", 2);
        Assert.True(Host.Find("Box", 2).activeInHierarchy);
        Assert.True(Play.Bag.IsSelect("Box"));
        // Tapping the selected Box slot again closes its pop and drops the selection.
        Play.Tap("BagItem", 2);
        Assert.Null(Host.Find("Box", 2));
        Assert.Null(Play.Bag.m_SelectedItem);
    }

    [Fact]
    public void APopClosesByATapOutsideAndAPanelOpensAndClosesThroughTheDark()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Picture");
        Assert.True(Play.Shows("Clue [clue]"));
        Play.Tap("PopCloseTrigger");
        Assert.Null(Host.Find("Clue"));
        Assert.False(Play.CanTap("PopCloseTrigger"));
        Play.Tap("Wardrobe");
        // The panel appears only after the one-second fade to black, and closing goes through the
        // same fade.
        Assert.Null(Host.Find("Closet"));
        Host.Wait(1f);
        Assert.NotNull(Host.Find("Closet"));
        Play.Tap("CloseCloset");
        Assert.NotNull(Host.Find("Closet"));
        Host.Wait(1f);
        Assert.Null(Host.Find("Closet"));
    }

    [Fact]
    public void WinningShowsSuccessSavesProgressAndNextOpensTheNextLevel()
    {
        Play.Start();
        Play.Tap("Start");
        Play.WinLevel1();
        Assert.True(Play.Open(WindowName.Window_Result));
        Assert.Contains("ResultLetter(Clone) \"S\"", Host.Show());
        Assert.True(Play.Said("[Sound] ui_success"));
        // Winning the first level raises LevelNow from 0 to 1.
        Assert.Equal(1, GameDataManager.LevelNow);
        Play.Tap("Next");
        Assert.Equal(LevelName.Level2, Play.Level);
        Assert.False(Play.Open(WindowName.Window_Result));
        Play.Tap("Cat");
        Play.Tap("Back");
        Assert.Equal("Text \"Exam 3\"", Play.TopCard());
    }

    [Fact]
    public void AfterTheSixthLevelOfflineNextGivesTheNoticeOnceAndAfterTheLastTheTrickLink()
    {
        Play.Start(Play.Save("LevelNow", "5"));
        Play.Tap("Start");
        Play.Tap("Matchbox");
        Play.Tap("BagItem");
        Play.Tap("Candle");
        Application.internetReachability = NetworkReachability.NotReachable;
        // Going offline here makes the first Next stay on Level6; only the second Next moves on to
        // Level7.
        Play.Tap("Next");
        Assert.Equal(LevelName.Level6, Play.Level);
        Play.Tap("Next");
        Assert.Equal(LevelName.Level7, Play.Level);
        Play.Tap("Smile");
        // Level7's result offers no Next button, and Trick opens the link.
        Assert.False(Play.CanTap("Next"));
        Play.Tap("Trick");
        Assert.True(Play.Said("[OpenURL] https://store.example/app/trick-game"));
    }

    [Fact]
    public void FailingShowsTheFailureAndTheSecondFailureAfter180sAnInterstitialFirst()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Trap");
        Assert.True(Play.Said("[Sound] ui_failed"));
        Assert.True(Host.Find("Failed").activeInHierarchy);
        Assert.False(Play.Said("started"));
        Play.Tap("Restart");
        // The first failure shows no ad. After 180 seconds, the second failure starts a Unity Ads
        // video before the result window.
        Host.Wait(180f);
        Play.Tap("Trap");
        Assert.True(Play.Said("[UnityAds] video started"));
        Assert.True(Play.Open(WindowName.Window_Result));
    }

    [Fact]
    public void LevelScriptsCanGoToALevelCloseItsPopsAndPanelsClearUseItemsAndDropBagPops()
    {
        Play.Start();
        Play.Tap("Start");
        // GoTo takes a zero-based index: 2 opens Level3 and 0 opens Level1 again.
        GameManager.Instance.GoTo(2);
        Assert.Equal(LevelName.Level3, Play.Level);
        GameManager.Instance.GoTo(0);
        Play.Tap("Picture");
        Play.Tap("Wardrobe");
        Host.Wait(1f);
        LevelManager.Instance.CloseAllPop();
        LevelManager.Instance.CloseAllPanel();
        Assert.Null(Host.Find("Clue"));
        Assert.Null(Host.Find("Closet"));
        Play.Tap("Drawer");
        Play.Tap("BagItem");
        // UseItem(false) only drops the selection, while UseItem() also takes the item out of the
        // bag.
        Play.Bag.UseItem(false);
        Assert.Null(Play.Bag.m_SelectedItem);
        Play.Tap("BagItem");
        Play.Bag.UseItem();
        Assert.Empty(Play.Bag.m_BusyItems);
        Play.Tap("Box");
        Play.Tap("BagItem");
        LevelManager.Instance.DestroyBagPop("Box");
        Assert.Null(Host.Find("Box", 2));
        var level = LevelManager.Instance.m_LevelNow;
        LevelManager.Instance.ClearAll();
        // Compared with == rather than Assert.Null, so that the equality operator of the level's
        // type decides whether the object ClearAll removed now counts as null.
        Assert.True(level == null);
        GameManager.Instance.GoTo(0);
        Assert.NotNull(Host.Find("Drawer"));
    }
}
