/// <summary>
/// 背包道具打开的弹出框,关闭时取消选中该道具
/// </summary>
public class BagPopBase : PopBase
{
    private string m_ItemName;

    public void Init(string ItemName)
    {
        m_ItemName = ItemName;
    }

    public override void Close()
    {
        base.Close();
        // Closing also tells the bag window to deselect the item named in Init, so Init must run
        // before Close.
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).CloseBagPop(m_ItemName);
    }
}
