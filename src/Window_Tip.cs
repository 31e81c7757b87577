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
        Time.timeScale = 0f;
        m_TipContent.text = LanguageManager.Instance.GetString(LevelManager.Instance.m_LevelNow.m_LevelName.ToString());
    }

    public override void Close()
    {
        base.Close();
        // Time stays stopped while another window that stopped it is still showing.
        Window_Setting temp = WindowManager.Instance.GetWindow<Window_Setting>(WindowName.Window_Setting);
        if (temp != null && temp.gameObject.activeInHierarchy)
        {
            return;
        }

        Window_Result tempResult = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
        if (tempResult != null && tempResult.gameObject.activeInHierarchy)
        {
            return;
        }

        Window_Pause tempPause = WindowManager.Instance.GetWindow<Window_Pause>(WindowName.Window_Pause);
        if (tempPause != null && tempPause.gameObject.activeInHierarchy)
        {
            return;
        }

        Time.timeScale = 1f;
    }
}
