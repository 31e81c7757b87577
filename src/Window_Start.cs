/*
 * Start screen that shows a level card built from two card objects, so flipping forward or back
 * animates one card over the other. When saved progress has changed, Open moves to that level,
 * capped at the last one. RefreshLevel writes the level title, or a thanks text past the end, onto
 * the front card and sets the arrows and cleared sign. Btn_StartGame starts the chosen level,
 * opens a link past the last level, or shows a one-time no-network notice. Other buttons open
 * links, the store or sharing, plus debug helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Window_Start : WindowBase
{
    public Image m_Title;
    public Image m_Next;
    public Image m_Pre;
    public Image[] m_Sign;
    public Text[] m_ExamText;
    public RectTransform[] m_ExamTrans;
    public GameObject[] m_AndroidGo;

    /// <summary>
    /// Per card: a paused 0.1 s yoyo that moves out, changes its draw order at the turn, and moves
    /// back.
    /// </summary>
    private Tweener[] m_NextTweeners;
    private Tweener[] m_PreTweeners;

    /// <summary>
    /// Which of the two cards (0 or 1) is in front showing the level.
    /// </summary>
    private int m_SideIndex;
    /// <summary>
    /// The level shown; it can equal m_LevelMax, which shows the thanks card.
    /// </summary>
    private int m_LevelIndex = -1;
    private int m_LevelMax;
    private int m_LanguageNow = -1;
    /// <summary>
    /// LevelNow as of the last refresh; -1 forces the first Open to refresh.
    /// </summary>
    private int m_UnlockLevelMax = -1;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_AndroidGo[1].SetActive(false);
        m_LevelMax = Enum.GetValues(typeof(LevelName)).Length;

        m_NextTweeners = new Tweener[2];
        m_PreTweeners = new Tweener[2];
        //  题目框往上移
        m_NextTweeners[0] = m_ExamTrans[0].DOAnchorPos(new Vector2(-111, 193), 0.1f).OnStepComplete(()=> {
            m_ExamTrans[0].SetAsFirstSibling();
        }).SetLoops(2, LoopType.Yoyo).SetAutoKill(false).Pause();
        m_NextTweeners[1] = m_ExamTrans[1].DOAnchorPos(new Vector2(-111, 193), 0.1f).OnStepComplete(() => {
            m_ExamTrans[1].SetAsFirstSibling();
        }).SetLoops(2, LoopType.Yoyo).SetAutoKill(false).Pause();
        //  题目往右移
        m_PreTweeners[0] = m_ExamTrans[0].DOAnchorPos(new Vector2(108, 73), 0.1f).OnStepComplete(() => {
            m_ExamTrans[0].SetAsLastSibling();
        }).SetLoops(2, LoopType.Yoyo).SetAutoKill(false).Pause();
        m_PreTweeners[1] = m_ExamTrans[1].DOAnchorPos(new Vector2(108, 73), 0.1f).OnStepComplete(() => {
            m_ExamTrans[1].SetAsLastSibling();
        }).SetLoops(2, LoopType.Yoyo).SetAutoKill(false).Pause();
    }

    public override void Open()
    {
        base.Open();
        if (m_UnlockLevelMax != GameDataManager.LevelNow)
        {
            m_LevelIndex = GameDataManager.LevelNow;
            // When all levels are cleared, LevelNow equals the count. The index is capped to the
            // last level; for example, with 20 levels, LevelNow 20 shows index 19.
            if (m_LevelIndex >= m_LevelMax)
                m_LevelIndex = m_LevelMax - 1;
            RefreshLevel(m_LevelIndex, m_SideIndex);

            m_UnlockLevelMax = GameDataManager.LevelNow;
        }

        if (m_LanguageNow != GameDataManager.Language)
            RefreshLanguage();
    }

    #region 刷新页面
    void RefreshLanguage()
    {
        m_LanguageNow = GameDataManager.Language;
        m_Title.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "title" + m_LanguageNow);
    }

    void RefreshLevel(int LevelIndex, int SideIndex)
    {
        // An index past the last level shows the thanks text and hides the sign and next arrow.
        // Literal "\n" sequences in the strings become line breaks.
        if (LevelIndex >= m_LevelMax)
        {
            m_ExamText[SideIndex].text = LanguageManager.Instance.GetString(LanguageID.Thanks).Replace(@"\n", "\n");
            m_Sign[SideIndex].enabled = m_Next.enabled = false;
        }
        else
        {
            m_ExamText[SideIndex].text = LanguageManager.Instance.GetString(LanguageID.Exam).Replace("[index]", (LevelIndex + 1).ToString()).Replace(@"\n", "\n");
            // The sign and next arrow appear only on cleared levels, so browsing stops at the
            // first level not yet won.
            if (GameDataManager.LevelNow > LevelIndex)
            {
                m_Sign[SideIndex].enabled = m_Next.enabled = true;
            }
            else
            {
                m_Sign[SideIndex].enabled = m_Next.enabled = false;
            }
        }

        // The previous arrow is hidden on the first level.
        if (LevelIndex <= 0)
        {
            m_Pre.enabled = false;
        }
        else
        {
            m_Pre.enabled = true;
        }
    }

    #endregion

    #region 按钮点击处理
    public void Btn_StartGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // On the thanks card, the start button opens AppConst.MoreGameUrl instead.
        if (m_LevelIndex >= m_LevelMax)
        {
            Application.OpenURL(AppConst.MoreGameUrl);
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable && m_LevelIndex >= 5 && !GameDataManager.IsTipNetWork)
        {
            GameDataManager.IsTipNetWork = true;
            var window = WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW);
            window.ShowAdNetword();
        }
        else
        {
            GameManager.Instance.StartMission(m_LevelIndex);
        }
    }

    public void Btn_Next(int value)
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        // Running flips are completed first, snapping positions and draw order into place before a
        // new flip starts.
        m_NextTweeners[0].Complete();
        m_NextTweeners[1].Complete();
        m_PreTweeners[0].Complete();
        m_PreTweeners[1].Complete();

        m_LevelIndex += value;
        // preIndex is the other card. Going forward with card 0 in front, card 0 slides out and
        // drops behind. Going back, card 1 slides out and comes to the front. Either way card 1
        // becomes the front card and gets the new text.
        int preIndex = (m_SideIndex + 1) % 2;
        if (value > 0)
        {
            m_NextTweeners[m_SideIndex].Restart();
        }
        else
        {
            m_PreTweeners[preIndex].Restart();
        }
        m_SideIndex = preIndex;
        RefreshLevel(m_LevelIndex, m_SideIndex);
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        Application.OpenURL(AppConst.LikeUrl);
    }

    public void Btn_Purchase()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_Share()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        //  简易截图
        UIRoot.Instance.m_ShareTexture.enabled = true;
        ScreenCapture.CaptureScreenshot("ScreenShot.jpg");

        CoroutineManager.Instance.DelayStart(() => {
            UIRoot.Instance.m_ShareTexture.enabled = false;
            MyUtility.Share();
        });
    }

    public void Btn_UnLockAll()
    {
        // Sets progress and the index to the level count, which shows the thanks card.
        m_LevelIndex = GameDataManager.LevelNow = m_LevelMax;
        RefreshLevel(m_LevelMax, m_SideIndex);
    }

    public void Btn_Clear()
    {
        // Deletes the file named "Setting" through FileManager.
        FileManager.DeleteFile("Setting");
    }

    public void Btn_OpenConsolo()
    {
        // Adds LogToScreen to the GameManager object if it is missing, then turns on its window.
        var cons = GameManager.Instance.gameObject.GetComponent<LogToScreen>();
        if (cons == null)
        {
            cons = GameManager.Instance.gameObject.AddComponent<LogToScreen>();
        }
        cons.m_DrawWindow = true;
    }

    //  Test
    public void Btn_RemoveAd()
    {
        // Sets the purchase flags directly, without a store transaction.
        GameDataManager.RemoveAd = true;
    }

    public void Btn_GetAllAnswer()
    {
        GameDataManager.GetAllAnswer = true;
    }
    #endregion
}
