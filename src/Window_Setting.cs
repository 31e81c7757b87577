/*
 * Pause menu that stops game time while open and shows sound and vibration toggles, whose sprites
 * follow the stored flags (index 0 on, index 1 off). Its buttons flip those flags, restart or
 * leave the level, share a screenshot, open the store, or lead to a tip through ads or a rating
 * prompt.
 */
using UnityEngine.UI;
using UnityEngine;

public class Window_Setting : WindowBase
{
    public Image m_Sound;
    public Image m_Shake;
    public Text m_TipText;
    public Text m_RestartText;
    public Text m_OtherText;
    public Sprite[] m_SoundSprites;
    public Sprite[] m_ShakeSprites;
    public GameObject m_StoreGo;
    private int m_LanguageNow = -1;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        // The store entry is hidden at Init, and nothing in this class shows it again.
        m_StoreGo.SetActive(false);
    }

    public override void Open()
    {
        base.Open();
        // Close puts the time scale back to 1.
        Time.timeScale = 0f;

        // Sprites are reset from the stored flags on every Open, not kept from the last session of
        // the menu.
        if (GameDataManager.IsSoundOn)
        {
            m_Sound.sprite = m_SoundSprites[0];
        }
        else
        {
            m_Sound.sprite = m_SoundSprites[1];
        }

        if (GameDataManager.IsShakeOn)
        {
            m_Shake.sprite = m_ShakeSprites[0];
        }
        else
        {
            m_Shake.sprite = m_ShakeSprites[1];
        }

        // Texts are reloaded only when the stored language differs from the one last applied;
        // m_LanguageNow starts at -1.
        if (m_LanguageNow != GameDataManager.Language)
            RefreshLanguage();
    }

    public void RefreshLanguage()
    {
        m_TipText.SetText(LanguageID.BtnGetAnswer);
        m_RestartText.SetText(LanguageID.BtnReStart);
        m_OtherText.SetText(LanguageID.BtnOtherLevel);

        m_LanguageNow = GameDataManager.Language;
    }

    public override void Close()
    {
        base.Close();
        Time.timeScale = 1f;
    }

    #region 按钮点击处理
    public void Btn_GetTip()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // Tip order: all answers owned, then the first level is free. Then IsAppraise decides
        // between the ad paths and the rating prompt. Unlike the result panel, this path leaves
        // the banner and the cancel callback untouched.
        if (GameDataManager.GetAllAnswer)
        {
            WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
        }
        else if (GameDataManager.GetAllAnswer)
        {
            WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
        }
        else if (GameDataManager.LevelNow == 0)
        {
            WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
        }
        else if (GameDataManager.IsAppraise)
        {
            if (GameDataManager.IsTipAD)
            {
                AdManager.Instance.ShowRewardAd(() =>
                {
                    WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
                });
            }
            else
            {
                var window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                window.ShowWatchAd();
            }
        }
        else
        {
            var window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
            window.ShowAppraise();
        }
    }

    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        LevelManager.Instance.OpenLevel(LevelManager.Instance.m_LevelNow.m_LevelName);
        Close();
    }

    public void Btn_Back()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        GameManager.Instance.BackToStart();
        Close();
    }

    public void Btn_Sound()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        if (GameDataManager.IsSoundOn)
        {
            GameDataManager.IsSoundOn = false;
            m_Sound.sprite = m_SoundSprites[1];
            // The volume is set to match the new flag: 0 when off, 1 when on.
            SoundManager.Instance.SetSoundVolume(0);
        }
        else
        {
            GameDataManager.IsSoundOn = true;
            m_Sound.sprite = m_SoundSprites[0];
            SoundManager.Instance.SetSoundVolume(1);
        }
    }

    public void Btn_Shake()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        if (GameDataManager.IsShakeOn)
        {
            GameDataManager.IsShakeOn = false;
            m_Shake.sprite = m_ShakeSprites[1];
        }
        else
        {
            GameDataManager.IsShakeOn = true;
            // Only switching vibration on calls MyUtility.Shake right away; switching it off does
            // not.
            m_Shake.sprite = m_ShakeSprites[0];
            //  震动
            MyUtility.Shake(0);
        }
    }

    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // The menu is deactivated before the end-of-frame capture so it stays out of the
        // screenshot. It is reactivated in the delayed callback before sharing.
        gameObject.SetActive(false);

        //  简易截图
        UIRoot.Instance.m_ShareTexture.enabled = true;
        ScreenCapture.CaptureScreenshot("ScreenShot.jpg");

        CoroutineManager.Instance.DelayStart(() =>
        {
            gameObject.SetActive(true);
            UIRoot.Instance.m_ShareTexture.enabled = false;
            MyUtility.Share();
        });
    }

    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // Opens the store popup over this menu.
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }
    #endregion
}
