/*
 * Shows the end-of-level panel for a win or a loss, with game time paused and a banner ad visible
 * while it is open. Open takes a screenshot for sharing and opens the panel only in a delayed
 * callback. RefreshLanguage builds two letter-by-letter title animations by spawning one text
 * object per character, one title for each result. Success and Failed choose a background color, a
 * character image and a title, and rewind the other title. Both read m_ResultTween, which only
 * RefreshLanguage creates.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Result : WindowBase
{
    public Image m_Bg;
    public Image[] m_Chs;
    public Image m_Trick;
    public Text m_NextText;
    public Text m_RestartText;
    public Text m_TipText;
    public Text m_OtherText;
    public Text m_SampleText;
    public GameObject[] m_ResultGos;
    public GameObject m_NextGo;
    public GameObject m_TextPrefab;
    /// <summary>
    /// Success uses index 0 and Failed uses index 1.
    /// </summary>
    public Color[] m_BgColors = new Color[] { new Color(0.96f, 0.58f, 0.44f), new Color(0.55f, 0.78f, 0.96f) };
    /// <summary>
    /// Per-character title objects for each result; RefreshLanguage creates them and destroys them
    /// when it runs again.
    /// </summary>
    private RectTransform[] m_SuccessResultTrans;
    private RectTransform[] m_FailedResultTrans;
    public RectTransform[] m_ResultContents;
    /// <summary>
    /// Index 0 animates the success title and index 1 the failure title. Auto-kill is off so
    /// Restart and Rewind can replay them.
    /// </summary>
    private Sequence[] m_ResultTween;
    /// <summary>
    /// Language last applied to the texts; starting at -1 makes Open refresh whenever the stored
    /// language differs from it.
    /// </summary>
    private int m_LanguageNow = -1;
    /// <summary>
    /// Count of LevelName values, used to tell whether the level just won was the last one.
    /// </summary>
    private int m_LevelMax;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_LevelMax = Enum.GetValues(typeof(LevelName)).Length;

        gameObject.SetActive(false);
    }

    public override void Open()
    {
        AdManager.Instance.ShowBannerMed1();
        // Close sets the time scale back to 1.
        Time.timeScale = 0f;

        if (m_LanguageNow != GameDataManager.Language)
            RefreshLanguage();

        //  简易截图
        UIRoot.Instance.m_ShareTexture.enabled = true;
        ScreenCapture.CaptureScreenshot("ScreenShot.jpg");

        // The screenshot is taken at the end of the frame, so the share texture is switched off
        // and the panel opened only in this delayed callback.
        CoroutineManager.Instance.DelayStart(()=> {
            UIRoot.Instance.m_ShareTexture.enabled = false;
            UIRoot.Instance.m_LoadingBg.raycastTarget = false;
            base.Open();
        });
    }

    public override void Close()
    {
        base.Close();
        AdManager.Instance.HideBannerMed1();
        Time.timeScale = 1f;
    }

    public void RefreshLanguage()
    {
        m_NextText.SetText(LanguageID.BtnNextLevel);
        m_RestartText.SetText(LanguageID.BtnReStart);
        m_OtherText.SetText(LanguageID.BtnOtherLevel);
        m_TipText.SetText(LanguageID.BtnGetAnswer);

        // On a repeat run, the old sequences are killed and the old letters destroyed before
        // rebuilding, so the letters of two languages never stack.
        if (m_ResultTween != null && m_ResultTween[0] != null)
        {
            m_ResultTween[0].Kill();
            m_ResultTween[1].Kill();
            for (int i = 0; i < m_SuccessResultTrans.Length; i++)
            {
                Destroy(m_SuccessResultTrans[i].gameObject);
            }
            for (int i = 0; i < m_FailedResultTrans.Length; i++)
            {
                Destroy(m_FailedResultTrans[i].gameObject);
            }
        }
        else
        {
            m_ResultTween = new Sequence[2];
        }
        // SetUpdate(true) runs the sequences on unscaled time; they must still play after Open has
        // set timeScale to 0.
        m_ResultTween[0] = DOTween.Sequence().SetAutoKill(false).Pause().SetUpdate(true);
        m_ResultTween[1] = DOTween.Sequence().SetAutoKill(false).Pause().SetUpdate(true);

        string str = LanguageManager.Instance.GetString(LanguageID.ResultSuccess);
        m_SampleText.text = str;
        m_SuccessResultTrans = new RectTransform[str.Length];
        m_ResultContents[0].sizeDelta = new Vector2(m_SampleText.preferredWidth, 100);

        float preX = 0;
        // Each letter drops over ResultTitleTime / length seconds, and letters start half that
        // apart. For example, a time of 1 and 4 letters gives 0.25 s per letter, starting at 0,
        // 0.125, 0.25 and 0.375.
        float time = AppConst.ResultTitleTime / str.Length;
        float delay = time / 2;
        for (int i = 0; i < str.Length; i++)
        {
            RectTransform newTrans = Instantiate(m_TextPrefab).GetComponent<RectTransform>();
            newTrans.SetParent(m_ResultContents[0], false);
            Text text = newTrans.GetComponent<Text>();
            text.text = str[i].ToString();
            // Each letter starts 300 units above its resting y and sits right after the previous
            // one, offset by the preferred widths so far.
            newTrans.anchoredPosition = new Vector2(preX, 300);
            preX += text.preferredWidth;
            m_SuccessResultTrans[i] = newTrans;
        }
        for (int i = 0; i < m_SuccessResultTrans.Length; i++)
        {
            // The staggered starts overlap, and OutBack adds an overshoot as each letter lands at
            // y 0.
            m_ResultTween[0].Insert(i * delay, m_SuccessResultTrans[i].DOAnchorPosY(0, time).SetEase(Ease.OutBack));
        }

        // Same build for the failure title, into m_ResultContents[1].
        str = LanguageManager.Instance.GetString(LanguageID.ResultFailed);
        m_SampleText.text = str;
        m_FailedResultTrans = new RectTransform[str.Length];
        m_ResultContents[1].sizeDelta = new Vector2(m_SampleText.preferredWidth, 100);

        preX = 0;
        time = AppConst.ResultTitleTime / str.Length;
        delay = time / 2.0f;
        for (int i = 0; i < str.Length; i++)
        {
            RectTransform newTrans = Instantiate(m_TextPrefab).GetComponent<RectTransform>();
            newTrans.SetParent(m_ResultContents[1], false);
            Text text = newTrans.GetComponent<Text>();
            text.text = str[i].ToString();
            newTrans.anchoredPosition = new Vector2(preX, 300);
            preX += text.preferredWidth;
            m_FailedResultTrans[i] = newTrans;
        }
        for (int i = 0; i < m_FailedResultTrans.Length; i++)
        {
            m_ResultTween[1].Insert(i * delay, m_FailedResultTrans[i].DOAnchorPosY(0, time).SetEase(Ease.OutBack));
        }



        m_SampleText.text = string.Empty;
        m_LanguageNow = GameDataManager.Language;
    }

    //  播放胜利动画
    public void Success(bool ShowText, bool FlipAnim)
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_success);
        // Saved progress becomes one past the level just played. For example, winning the level at
        // index 3 sets LevelNow to 4.
        GameDataManager.LevelNow = (int)LevelManager.Instance.m_LevelNow.m_LevelName + 1;
        m_ResultGos[0].SetActive(true);
        m_ResultGos[1].SetActive(false);

        // FlipAnim selects which character image shows; Failed uses the opposite mapping.
        if (FlipAnim)
        {
            m_Chs[0].enabled = true;
            m_Chs[1].enabled = false;
        }
        else
        {
            m_Chs[0].enabled = false;
            m_Chs[1].enabled = true;
        }

        m_Bg.color = m_BgColors[0];

        // With ShowText false, both titles stay rewound, with their letters held 300 units up.
        m_ResultTween[1].Rewind();
        if (ShowText)
            m_ResultTween[0].Restart();
        else
            m_ResultTween[0].Rewind();

        // On the last level (index + 1 reaching the count), the next button is replaced by m_Trick
        // and the banner is hidden.
        if ((int)LevelManager.Instance.m_LevelNow.m_LevelName + 1 >= m_LevelMax)
        {
            m_NextGo.SetActive(false);
            m_Trick.enabled = true;
            AdManager.Instance.HideBannerMed1();
        }
        else
        {
            m_NextGo.SetActive(true);
            m_Trick.enabled = false;
        }
    }

    //  播放失败动画
    public void Failed(bool ShowText, bool FlipAnim)
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_failed);
        m_ResultGos[0].SetActive(false);
        m_ResultGos[1].SetActive(true);

        if (FlipAnim)
        {
            m_Chs[0].enabled = false;
            m_Chs[1].enabled = true;
        }
        else
        {
            m_Chs[0].enabled = true;
            m_Chs[1].enabled = false;
        }

        m_Bg.color = m_BgColors[1];

        m_ResultTween[0].Rewind();
        if (ShowText)
            m_ResultTween[1].Restart();
        else
            m_ResultTween[1].Rewind();


        // The first failure of a level stores "1" under the level name plus "ShowInter"; later
        // failures leave it unchanged.
        string tip = LevelManager.Instance.m_LevelNow.m_LevelName.ToString() + "ShowInter";
        if (string.IsNullOrEmpty(GameDataManager.GetSetttingData(tip, string.Empty)))
        {
            GameDataManager.SaveSetting(tip, "1");
        }
    }

    #region 按钮点击处理
    public void Btn_Next()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // Offline, from level index 5 on, the first press shows a network notice once, guarded by
        // IsTipNetWork. Later presses advance.
        if (Application.internetReachability == NetworkReachability.NotReachable && (int)LevelManager.Instance.m_LevelNow.m_LevelName >= 5 && !GameDataManager.IsTipNetWork)
        {
            GameDataManager.IsTipNetWork = true;
            var window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
            window.ShowAdNetword();
            AdManager.Instance.HideBannerMed1();
        }
        else
        {
            // Opens the next LevelName value; Close then restores the time scale.
            LevelManager.Instance.OpenLevel((LevelName)((int)LevelManager.Instance.m_LevelNow.m_LevelName + 1));
            Close();
        }
        
    }

    public void Btn_GetTip()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        AdManager.Instance.HideBannerMed1();
        // Order of checks: all answers owned, then the first level is free. After that, with
        // IsAppraise set, a reward ad or a watch-ad prompt depending on IsTipAD; otherwise the
        // rating prompt.
        if (GameDataManager.GetAllAnswer)
        {
            WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
        }
        else
        {
            if (GameDataManager.LevelNow == 0)
            {
                WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
            }
            else if (GameDataManager.IsAppraise)
            {
                if (GameDataManager.IsTipAD)
                {
                    // The tip window opens only from the ad callback.
                    AdManager.Instance.ShowRewardAd(() =>
                    {
                        WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
                    });
                }
                else
                {
                    var window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                    window.ShowWatchAd();
                    AdManager.Instance.HideBannerMed1();
                }
            }
            else
            {
                var window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
                window.ShowAppraise();
                AdManager.Instance.HideBannerMed1();
            }
            // This fetches Window_CW even on branches that did not open it, so the banner is shown
            // again whenever that dialog is cancelled. Before any dialog was opened there is none.
            var Window = WindowManager.Instance.GetWindow<Window_CW>(WindowName.Window_CW);
            if (Window != null)
            Window.m_CancelCallback = () => {
                AdManager.Instance.ShowBannerMed1();
            };
        }
    }

    public void Btn_Restart()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // Reloads the current level, then closes the panel.
        LevelManager.Instance.OpenLevel(LevelManager.Instance.m_LevelNow.m_LevelName);
        Close();
    }

    public void Btn_Back()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        GameManager.Instance.BackToStart();
        Close();
    }

    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        MyUtility.Share();
    }

    public void Btn_Trick()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // Opens AppConst.TrickUrl, the link behind the button shown after the last level.
        Application.OpenURL(AppConst.TrickUrl);
    }
    #endregion
}
