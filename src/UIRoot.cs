/*
 * Sizes the UI for the device screen and keeps prebuilt DOTween tweens for a loading spinner, a
 * floating toast, a pop panel and a black fade overlay. Init stores the singleton, measures the
 * screen and builds every tween paused or completed. The public methods then only restart, pause,
 * rewind or replay those tweens, so Init must run before any of them and before other windows read
 * Instance, m_UpPos or m_UIRaycaster. m_LoadingBg is shared by the loading, black-screen and fade
 * methods, which all change its color and whether it blocks raycasts, so the last call wins.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// Assigned in Init, so it stays null until Init has been called.
    /// </summary>
    public static UIRoot Instance { get; private set; }

    public Image m_LoadingBg;

    public Image m_LoadingSign;

    public Image m_FloatingBg;

    public Image m_PopCloseTrigger;

    public Image m_ShareTexture;

    public Text m_FloatingText;

    public RectTransform[] m_FullScreenTrans;

    public RectTransform m_LevelPanel;

    public RectTransform[] m_WindowPanels;

    public RectTransform m_PopPanel;

    public Canvas m_Canvas
    {
        get;
        private set;
    }

    public GraphicRaycaster m_UIRaycaster
    {
        get;
        private set;
    }

    public Vector3 m_FullScreenScale
    {
        get;
        private set;
    }

    public Vector2 m_FullScreenSize
    {
        get;
        private set;
    }

    public Vector2 m_ScreenSize
    {
        get;
        private set;
    }

    public float m_AdScale
    {
        get;
        private set;
    }

    /// <summary>
    /// Stays 0 unless Init finds a long-to-short screen ratio above 1.8; Window_Bag adds it to its
    /// bar position.
    /// </summary>
    public float m_UpPos
    {
        get;
        private set;
    }

    private RectTransform m_FloatingTrans;

    private RectTransform m_FloatingTextTrans;

    private Tweener m_LoadingSignTweener;

    private Sequence m_FloatingTweener;

    private Tweener m_PopOpenTweener;

    private Tweener m_HideBlackTweener;

    public void Init()
    {
        Instance = this;
        m_Canvas = GetComponent<Canvas>();
        m_FloatingTrans = m_FloatingBg.rectTransform;
        m_FloatingTextTrans = m_FloatingText.rectTransform;
        m_UIRaycaster = transform.Find("RegionResolution").Find("UIs").GetComponent<GraphicRaycaster>();

        // Uses the longer side over the shorter, so the result does not depend on orientation:
        // 1080x2400 and 2400x1080 both give about 2.22, which sets m_UpPos to 60.
        float tempLong = 0f;
        float tempShort = 0f;
        if (UnityEngine.Screen.width > UnityEngine.Screen.height)
        {
            tempLong = UnityEngine.Screen.width;
            tempShort = UnityEngine.Screen.height;
        }
        else
        {
            tempLong = UnityEngine.Screen.height;
            tempShort = UnityEngine.Screen.width;
        }
        float ratio = tempLong / tempShort;
        if(ratio > 1.8f)
        {
            m_UpPos = 60f;
        }

        CanvasScaler tempScaler = GetComponent<CanvasScaler>();
        //适配
        m_ScreenSize = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
        // Matches the axis that needs less scaling so the whole reference area fits on screen.
        // With a 720x1280 reference on a 1080x2400 screen, tempScale is 1.875 and tempWidthScale
        // is 1.5, so width is matched and m_AdScale is 1.5. Height becomes 2400/(1280*1.5)=1.25,
        // and m_FullScreenSize is 720x1600.
        float tempScale = m_ScreenSize.y / tempScaler.referenceResolution.y;
        float tempWidthScale = m_ScreenSize.x / tempScaler.referenceResolution.x;
        if (tempScale >= tempWidthScale)
        {
            m_AdScale = tempWidthScale;
            tempScaler.matchWidthOrHeight = 0;
            float height = m_ScreenSize.y / (tempScaler.referenceResolution.y * tempWidthScale);
            m_FullScreenScale = new Vector2(1f, height);
            m_FullScreenSize = new Vector2(tempScaler.referenceResolution.x, height * tempScaler.referenceResolution.y);
        }
        else
        {
            m_AdScale = tempScale;
            tempScaler.matchWidthOrHeight = 1;
            float width = m_ScreenSize.x / (tempScaler.referenceResolution.x * tempScale);
            m_FullScreenScale = new Vector2(width, 1);
            m_FullScreenSize = new Vector2(width * tempScaler.referenceResolution.x, tempScaler.referenceResolution.y);
        }

        // Each full-screen panel gets the computed size so it covers the whole screen, not only
        // the reference area.
        for (int i = 0; i < m_FullScreenTrans.Length; i++)
        {
            m_FullScreenTrans[i].sizeDelta = m_FullScreenSize;
        }
        //loading点
        m_LoadingSignTweener = m_LoadingSign.rectTransform.DORotate(new Vector3(0, 0, -360), 2f, RotateMode.FastBeyond360)
                                                          .SetEase(Ease.Linear)
                                                          .OnPlay(() =>
                                                          {
                                                              // Playing the endless spin shows the sign and makes
                                                              // the background catch clicks; pausing undoes both,
                                                              // which is how CloseLoading hides the spinner.
                                                              m_LoadingSign.enabled = true;
                                                              m_LoadingBg.raycastTarget = true;
                                                          })
                                                          .OnPause(() =>
                                                          {
                                                              m_LoadingSign.enabled = false;
                                                              m_LoadingBg.raycastTarget = false;
                                                          })
                                                          .SetAutoKill(false)
                                                          .SetLoops(-1, UnityEngine.LoopType.Restart)
                                                          .Pause<Tweener>();

        //悬浮提示
        m_FloatingTweener = DOTween.Sequence()
                               .Append(m_FloatingTrans.DOLocalMoveY(100, 2f).SetEase(Ease.Linear))
                               .Insert(0f, m_FloatingBg.DOFade(0f,2f).SetEase(Ease.Linear))
                               .Insert(0f, m_FloatingText.DOFade(0f, 2f).SetEase(Ease.Linear))
                               .SetAutoKill(false)
                               .SetUpdate(true)
                               .Pause<Sequence>();

        //pop选中道具打开
        m_PopOpenTweener = m_PopPanel.DOScale(Vector3.one, 0.3f)
                                     .SetEase(Ease.OutBack)
                                     .SetAutoKill(false)
                                     .Pause<Tweener>();
        //黑幕
        m_HideBlackTweener = m_LoadingBg.DOFade(0f, 1f).SetAutoKill(false);
        // Completing at once leaves the overlay transparent while the tween keeps its alpha range,
        // so ShowBlack can play it backwards and HideBlack forwards.
        m_HideBlackTweener.Complete(); 
        m_LoadingBg.enabled = true;
    }

    public void ShowFloatingText(LanguageID LanguageID)
    {
        m_FloatingText.SetText(LanguageID);
        // For text 200 wide and 30 high, the text box becomes 250 wide and the background 250 by
        // 50.
        m_FloatingTextTrans.sizeDelta = new Vector2(m_FloatingText.preferredWidth + 50f, 0f);
        m_FloatingTrans.sizeDelta = new Vector2(m_FloatingTextTrans.sizeDelta.x, m_FloatingText.preferredHeight + 20f);
        // Moves the background up 100 and fades both images over 2 seconds; SetUpdate(true) keeps
        // it running while Time.timeScale is 0, as in Window_Pause.
        m_FloatingTweener.Restart(true);
    }

    public void ShowFloatingText(string Str)
    {
        m_FloatingText.text = Str;
        m_FloatingTextTrans.sizeDelta = new Vector2(m_FloatingText.preferredWidth + 50f, 0f);
        m_FloatingTrans.sizeDelta = new Vector2(m_FloatingTextTrans.sizeDelta.x, m_FloatingText.preferredHeight + 20f);
        m_FloatingTweener.Restart(true);
    }

    public void ShowTransLoading()
    {
        // Black at 0.4 alpha keeps the scene visible behind the spinner, unlike the opaque black
        // of ShowLoading.
        m_LoadingBg.color = new Color(0f, 0f, 0f, 0.4f);
        m_LoadingBg.raycastTarget = true;
        m_LoadingSignTweener.Restart(true);
    }

    public void ShowLoading()
    {
        m_LoadingBg.color = Color.black;
        m_LoadingBg.raycastTarget = true;
        m_LoadingSignTweener.Restart(true);
    }

    public void CloseLoading(bool RightNow = true)
    {
        m_LoadingSignTweener.Pause();
        m_LoadingBg.raycastTarget = false;
        if(RightNow)
        {
            m_LoadingBg.color = Color.clear;
        }
        else
        {
            m_HideBlackTweener.Restart(true);
        }
    }

    public void ShowBlack(bool RightNow,TweenCallback FinishCallBack = null)
    {
        // Color.clear is black with zero alpha, and the fade changes only alpha, so the overlay
        // fades in as black. It blocks input from the start of the fade.
        m_LoadingBg.color = Color.clear;
        m_LoadingBg.raycastTarget = true;
        if (RightNow)
        {
            m_LoadingBg.color = Color.black;
            FinishCallBack?.Invoke();
        }
        else
        {
            m_HideBlackTweener.Pause();
            // OnRewind replaces any earlier rewind callback, so only this FinishCallBack runs when
            // the backward fade ends; passing null removes the old one.
            m_HideBlackTweener.OnRewind(FinishCallBack);
            m_HideBlackTweener.PlayBackwards();
        }
    }

    public void HideBlack(bool RightNow,TweenCallback FinishCallBack = null)
    {
        m_LoadingBg.raycastTarget = false;
        if (RightNow)
        {
            m_LoadingBg.color = Color.clear;
            FinishCallBack?.Invoke();
        }
        else
        {
            m_HideBlackTweener.Pause();
            // OnComplete likewise replaces the previous completion callback before the forward
            // fade to alpha 0.
            m_HideBlackTweener.OnComplete(FinishCallBack);
            m_HideBlackTweener.PlayForward();
        }
    }

    public void ShowPops() 
    {
        m_PopCloseTrigger.enabled = true;
        // Scales the pop panel to one with an OutBack overshoot over 0.3 seconds. HidePops rewinds
        // it to its starting scale at once, without animating.
        m_PopOpenTweener.Restart(true);
    } 

    public void HidePops()
    {
        m_PopCloseTrigger.enabled = false;
        m_PopOpenTweener.Rewind(true);
    }

    public void Btn_ClosePop()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice, 1f);
        LevelManager.Instance.ClosePop();
    }
}
