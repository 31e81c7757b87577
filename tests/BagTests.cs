/*
 * Exercises the bag: selection among the item slots, deleting items by name, dragging, and the
 * order in which pops close. Each test reads Play.Bag fields after taps.
 */
using Xunit;

public class BagTests
{
    [Fact]
    public void SelectingAnotherItemMovesTheSelectionAndDeletingTakesItemsSelectedOrNot()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Drawer");
        Play.Tap("Drawer");
        Play.Tap("Note");
        // Two Drawer taps and the Note fill three slots, with Key in the first and Note in the
        // third.
        Play.Tap("BagItem", 3);
        Assert.True(Play.Bag.IsSelect("Note"));
        Play.Tap("BagItem", 1);
        Assert.True(Play.Bag.IsSelect("Key"));
        Assert.False(Play.Shows("note_big"));
        Play.Bag.DeleteItem("Note");
        Assert.Equal(2, Play.Bag.m_BusyItems.Count);
        Assert.True(Play.Bag.IsSelect("Key"));
        // Deleting Key twice empties the bag and also clears the selection that was on Key.
        Play.Bag.DeleteItem("Key");
        Play.Bag.DeleteItem("Key");
        Assert.Empty(Play.Bag.m_BusyItems);
        Assert.Null(Play.Bag.m_SelectedItem);
    }

    [Fact]
    public void OnlyNormalItemsDragAndDeletingADraggedItemEndsTheDrag()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Note");
        // The Note slot accepts the drag gesture, yet the bag begins no item drag for it.
        Assert.True(UnityEngine.Host.Drag(UnityEngine.Host.Find("BagItem")));
        Assert.False(Play.Bag.m_IsDragItemNow);
        Play.Tap("Drawer");
        Assert.True(UnityEngine.Host.Drag(UnityEngine.Host.Find("BagItem", 2)));
        Assert.True(Play.Bag.m_IsDragItemNow);
        Play.Bag.DeleteItem("Key");
        Assert.False(Play.Bag.m_IsDragItemNow);
        Assert.Single(Play.Bag.m_BusyItems);
    }

    [Fact]
    public void PopsCloseLatestFirstAndTheTriggerStaysUntilTheLastOneCloses()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Box");
        Play.Tap("BagItem");
        Play.Tap("Picture");
        // The first tap outside closes only the latest pop, the Clue. The Box pop stays until a
        // second tap.
        Play.Tap("PopCloseTrigger");
        Assert.Null(UnityEngine.Host.Find("Clue"));
        Assert.NotNull(UnityEngine.Host.Find("Box", 2));
        Play.Tap("PopCloseTrigger");
        Assert.Null(UnityEngine.Host.Find("Box", 2));
        Assert.Null(Play.Bag.m_SelectedItem);
        Assert.False(Play.CanTap("PopCloseTrigger"));
    }

    [Fact]
    public void ClosingALevelClosesItsPanelsAndPopsAndEmptiesTheBag()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Drawer");
        Play.Tap("Picture");
        Play.Tap("Wardrobe");
        // The one-second wait lets the Closet panel finish opening before Restart has to close it.
        UnityEngine.Host.Wait(1f);
        Play.Tap("Setting");
        Play.Tap("Restart");
        Assert.Empty(Play.Bag.m_BusyItems);
        Assert.Null(UnityEngine.Host.Find("Clue"));
        Assert.Null(UnityEngine.Host.Find("Closet"));
        Assert.False(Play.CanTap("PopCloseTrigger"));
        Assert.NotNull(UnityEngine.Host.Find("Drawer"));
    }
}
