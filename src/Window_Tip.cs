/*
 * A tip window that, when it opens, stops game time and shows the text LanguageManager gives for
 * the current level's name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示窗口,显示当前关卡的答案。打开时游戏暂停
/// </summary>
public class Window_Tip : WindowBase
{
    public Text m_TipContent;

    public override void Open()
    {
        base.Open();
        // A timeScale of 0 halts scaled time, so anything driven by deltaTime stops while the tip
        // is showing.
        Time.timeScale = 0f;
        // LevelManager.m_LevelNow must be set before the tip opens, or this line throws.
        m_TipContent.text = LanguageManager.Instance.GetString(LevelManager.Instance.m_LevelNow.m_LevelName.ToString());
    }

    public override void Close()
    {
        base.Close();
        // Time stays stopped while another window that stopped it is still showing.
        foreach (WindowName name in new[] { WindowName.Window_Setting, WindowName.Window_Result, WindowName.Window_Pause })
        {
            WindowBase window = WindowManager.Instance.GetWindow<WindowBase>(name);
            if (window != null && window.gameObject.activeInHierarchy)
            {
                return;
            }
        }

        Time.timeScale = 1f;
    }
}
