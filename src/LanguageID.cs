/// <summary>
/// 文本ID,GameData_Language 中以数字为行的键
/// </summary>
public enum LanguageID
{
    /// <summary>
    /// Members number from 0 in order (Exam is 0 and AdLack is 26), so inserting a member shifts
    /// the number of every later member.
    /// </summary>
    Exam,
    Thanks,
    BtnYes,
    BtnNo,
    BtnContinue,
    BtnNextLevel,
    BtnReStart,
    BtnOtherLevel,
    BtnGetAnswer,
    BtnRestorePurchase,
    ResultSuccess,
    ResultFailed,
    ShopTitle,
    RemoveAd,
    GetAllAnswers,
    PurchaseSuccess,
    PurchaseFailed,
    AdThanksTitle,
    AdThanksContent,
    WatchAdTitle,
    WatchAdContent,
    AppraiseTitle,
    AppraiseContent,
    NetErrorTitle,
    NetErrorContent,
    NetLack,
    AdLack,
}
