/*
 * Store popup that scales in on every Open, reloads texts when the language changed, and shows
 * prices from IAPManager for two products. Its buttons buy either product or restore past
 * transactions; product IDs are the ProductName names as strings.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Window_Store : WindowBase
{
    public Text m_ShopTitle;
    public Text m_RemoveAd;
    public Text m_RestoreText;
    public Text m_GetAllAnswers;
    public Text m_GetAllAnswerPrice;
    public Text m_RemoveAdPrice;
    public RectTransform m_ScaleTrans;
    public GameObject m_RestoreGo;

    private Tweener m_Tweener;
    private int m_LanguageNow = -1;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Scales from m_ScaleTrans's scale at Init to one over 0.15 s. It runs on unscaled time,
        // so it plays while a paused menu holds timeScale at 0.
        m_Tweener = m_ScaleTrans.DOScale(Vector3.one, 0.15f).SetUpdate(true).SetEase(Ease.OutBack).SetAutoKill(false).Pause();
        // The restore button is hidden at Init, and nothing here shows it again.
        m_RestoreGo.SetActive(false);
    }

    public override void Open()
    {
        base.Open();
        if (m_LanguageNow != GameDataManager.Language)
            RefreshLanguage();
        // Prices are fetched on every Open; texts only on a language change.
        RefreshPrice();

        SoundManager.Instance.PlayEffect(SoundName.ui_alert);
        m_Tweener.Restart();
    }

    public void RefreshLanguage()
    {
        m_ShopTitle.SetText(LanguageID.ShopTitle);
        m_RemoveAd.SetText(LanguageID.RemoveAd);
        m_GetAllAnswers.SetText(LanguageID.GetAllAnswers);
        m_RestoreText.SetText(LanguageID.BtnRestorePurchase);

        m_LanguageNow = GameDataManager.Language;
    }

    public void RefreshPrice()
    {
        m_GetAllAnswerPrice.text = IAPManager.Instance.GetProdectPrice(ProductName.get_answers.ToString());
        m_RemoveAdPrice.text = IAPManager.Instance.GetProdectPrice(ProductName.remove_ad.ToString());
    }
    #region 按钮点击处理
    public void Btn_GetAllAnswers()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        IAPManager.Instance.BuyProduct(ProductName.get_answers.ToString());
    }

    public void Btn_RemoveAds()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        IAPManager.Instance.BuyProduct(ProductName.remove_ad.ToString());
    }

    public void Btn_Restore()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice);
        IAPManager.Instance.RestoreTransaction();
    }
    #endregion
}
