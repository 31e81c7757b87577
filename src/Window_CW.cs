/*
 * Confirm dialog with either a single OK button or Yes and No buttons. Each Show method sets the
 * texts and then picks a layout. Picking a layout clears all three callbacks, so a Show method
 * assigns m_YesCallback only after that, and the order must be kept. The Show methods do not open
 * the window; Open plays a short scale-in and an alert sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_CW : WindowBase
{
    public Text m_CWTitleText;

    public Text m_CWContent;

    public Text m_CWOKText;

    public Text m_CWYesText;

    public Text m_CWNoText;

    public RectTransform m_ScaleTrans;

    public GameObject m_CWYNGo;

    public GameObject m_CWOkGo;

    internal System.Action m_YesCallback;

    internal System.Action m_CancelCallback;

    internal System.Action m_CloseCallback;

    private Tweener m_Tweener;
    

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // SetUpdate(true) lets the scale-in play while Time.timeScale is 0.
        m_Tweener = m_ScaleTrans.DOScale(Vector3.one, 0.15f)
                                  .SetUpdate(true)
                                  .SetEase(Ease.OutBack)
                                  .SetAutoKill(false)
                                  .Pause<Tweener>();
    }

    public override void Open()
    {
        base.Open();
        m_Tweener.Restart(true);
        SoundManager.Instance.PlayEffect(SoundName.ui_alert, 1f);
    }

    /*------------Btn------------*/

    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice, 1f);
        // The window closes before the callbacks run, so a callback can open another window;
        // m_CloseCallback runs after whichever button is pressed.
        Close();
        m_YesCallback?.Invoke();
        m_CloseCallback?.Invoke();
    }
    public void Btn_CWCancel() // no 按钮只有显示问题时有用
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice, 1f);
        Close();
        m_CancelCallback?.Invoke();
        m_CloseCallback?.Invoke();
    }

    /*----------显示 ----------*/

    //显示ok按钮
    private void OpenCWOk()
    {
        m_CWOKText.SetText(LanguageID.BtnYes);

        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);

        //回调始终为空
        m_CloseCallback = m_YesCallback = m_CancelCallback = null;
    }
    //显示yes no按钮
    private void OpenCWYesNo()
    {
        m_CWYesText.SetText(LanguageID.BtnYes);
        m_CWNoText.SetText(LanguageID.BtnNo);

        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);

        //回调始终为空
        m_CloseCallback = m_YesCallback = m_CancelCallback = null;
    }

    public void ShowAdNetword() 
    {
        m_CWTitleText.text = LanguageManager.Instance.GetString(LanguageID.AdThanksTitle);
        m_CWContent.text = LanguageManager.Instance.GetString(LanguageID.AdThanksContent);
        OpenCWOk();
    }

    public void ShowWatchAd()
    {
        m_CWTitleText.text = string.Empty;
        m_CWTitleText.SetText(LanguageID.WatchAdTitle);
        m_CWContent.SetText(LanguageID.WatchAdContent);
        OpenCWYesNo();
        // Yes marks the tip as coming from an ad and opens the tip window only from the reward
        // ad's callback.
        m_YesCallback = () =>
        {
            GameDataManager.IsTipAD = true;
            AdManager.Instance.ShowRewardAd(()=> { WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip); });
        };
    }
    public void ShowAppraise()
    {
        m_CWTitleText.SetText(LanguageID.AppraiseTitle);
        m_CWContent.SetText(LanguageID.AppraiseContent);
        OpenCWYesNo();
        m_YesCallback = () =>
        {
            // Yes opens the link from AppConst, records that the player rated the game, then opens
            // the tip window.
            Application.OpenURL(AppConst.LikeUrl);
            GameDataManager.IsAppraise = true;
            WindowManager.Instance.OpenWindow<Window_Tip>(WindowName.Window_Tip);
        };
    }
    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(LanguageID.NetErrorTitle);
        m_CWContent.SetText(LanguageID.NetErrorContent);
        OpenCWOk();
    }
    public void ShowLackAD()//方式二
    {
        // Leaves the title empty, so only the content line is shown.
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(LanguageID.AdLack);
        OpenCWOk();
    }
    public void ShowLackNet()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(LanguageID.NetLack);
        OpenCWOk();
    }
}
