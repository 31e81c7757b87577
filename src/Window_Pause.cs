/*
 * Freezes game time and shows a banner while the pause window is open, and restores time on close
 * unless another pausing window is still up.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Pause : WindowBase
{
    public Text m_ContinueText;

    private int m_LanguageNow = -1;

    public override void Open()
    {
        base.Open();
        AdManager.Instance.ShowBannerMed2();
        Time.timeScale = 0f;
        // m_LanguageNow starts at -1, so the first Open always sets the text; later opens redo it
        // only after the language changes.
        if(m_LanguageNow != GameDataManager.Language)
        {
            RefreshLanguage();
        }
    }

    public void RefreshLanguage()
    {
        m_ContinueText.SetText(LanguageID.BtnContinue);
        m_LanguageNow = GameDataManager.Language;
    }

    public override void Close()
    {
        base.Close();

        AdManager.Instance.HideBannerMed2();
        Window_Setting temp = WindowManager.Instance.GetWindow<Window_Setting>(WindowName.Window_Setting);
        // Time stays frozen while the settings or tip window is still open.
        if (temp != null && temp.gameObject.activeInHierarchy)
        {
            return;
        }

        Window_Tip tempTip = WindowManager.Instance.GetWindow<Window_Tip>(WindowName.Window_Tip);
        if (tempTip != null && tempTip.gameObject.activeInHierarchy)
        {
            return;
        }

        Time.timeScale = 1f;
    }
}
