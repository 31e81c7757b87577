/*
 * Root behaviour of a level. Init gathers the level's pop-ups and panels, and the operation
 * methods, reached by name through SendMessage, forward to LevelManager or open the result window.
 * Close shuts every pop-up and panel, empties the bag, then hides the level.
 */
using UnityEngine;

/// <summary>
/// 关卡基类。关卡中的操作通过 SendMessage(m_OperationName, m_Parameters) 通知关卡:
/// Win / Fail 的参数为 "ShowText,FlipAnim",OpenPop / OpenPanel 的参数为关卡中弹框或面板的名称
/// </summary>
public class LevelBase : MonoBehaviour
{
    public LevelName m_LevelName { get; private set; }

    private PopBase[] m_Pops;
    private PanelBase[] m_Panels;

    public void Init(LevelName Name)
    {
        m_LevelName = Name;
        // Passing true also collects inactive children, so pop-ups and panels that are hidden now
        // can still be found by name later.
        m_Pops = GetComponentsInChildren<PopBase>(true);
        m_Panels = GetComponentsInChildren<PanelBase>(true);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        LevelManager.Instance.CloseAllPop();
        LevelManager.Instance.CloseAllPanel();
        WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).ClearBag();
        gameObject.SetActive(false);
    }

    public void Win(string Parameters)
    {
        // For "true,false", flags[0] is true and flags[1] is false. A missing part, or any word
        // other than true or false, makes the call throw.
        var flags = Parameters.Split(',');
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Success(bool.Parse(flags[0]), bool.Parse(flags[1]));
    }

    public void Fail(string Parameters)
    {
        // 同一关第二次失败起先播插屏广告
        if (!string.IsNullOrEmpty(GameDataManager.GetSetttingData(m_LevelName.ToString() + "ShowInter")))
        {
            AdManager.Instance.ShowInter();
        }
        var flags = Parameters.Split(',');
        WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed(bool.Parse(flags[0]), bool.Parse(flags[1]));
    }

    public void OpenPop(string PopName)
    {
        // Array.Find gives null when no pop-up has that name, and that null is passed on to
        // LevelManager.
        LevelManager.Instance.OpenPop(System.Array.Find(m_Pops, (pop) => pop.name == PopName));
    }

    public void ClosePop()
    {
        LevelManager.Instance.ClosePop();
    }

    public void OpenPanel(string PanelName)
    {
        LevelManager.Instance.OpenPanel(System.Array.Find(m_Panels, (panel) => panel.name == PanelName));
    }

    public void ClosePanel()
    {
        LevelManager.Instance.ClosePanel();
    }
}
