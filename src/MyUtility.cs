/*
 * Helpers for text, sharing and vibration. SetText fills a UI Text from LanguageManager, Share
 * sends the screenshot file from persistent data through an Android send intent, and Shake
 * vibrates only while the vibration setting is on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工具方法
/// </summary>
public static class MyUtility
{
    /// <summary>
    /// 设置当前语言的文本
    /// </summary>
    public static void SetText(this Text Text, LanguageID LanguageID)
    {
        Text.text = LanguageManager.Instance.GetString(LanguageID);
    }

    /// <summary>
    /// 分享刚截取的屏幕图片
    /// </summary>
    public static void Share()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + Application.persistentDataPath + "/ScreenShot.jpg");
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
        intent.Call<AndroidJavaObject>("setType", "image/jpeg");
        // The intent is started from Unity's current activity, so sharing needs the Android
        // player.
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intent);
    }

    /// <summary>
    /// 震动,设置中关闭震动时不震
    /// </summary>
    public static void Shake(int Type)
    {
        if (GameDataManager.IsShakeOn)
        {
            Handheld.Vibrate();
        }
    }
}
