/*
 * Forwards ad calls by method name to the current Android activity through AndroidJavaObject,
 * passing code ids and sizes unchanged. Every call does nothing, and every Show or CouldShow
 * returns false, unless Init found the system language to be Simplified Chinese. Before Init the
 * flag is false, so AdManager falls back to its other sources.
 */
using UnityEngine;

public class ByteDanceManager
{
    private static bool CN;
    /// <summary>
    /// Fetched once, when the class is first used, as the activity UnityPlayer holds at that
    /// moment; all later calls go to that object.
    /// </summary>
    private static AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    public static void Init(string appId, string appName, bool debugMode) {
        CN = Application.systemLanguage == SystemLanguage.ChineseSimplified;
        if (!CN) {
            return;
        }
        jo.Call("Init", appId, appName, debugMode);
    }
    public static void LoadRewardVideo(string codeId, int orientation) {
        if (!CN) {
            return;
        }
        jo.Call("LoadRewardVideoAd", codeId, orientation);
    }
    public static void LoadInterVideo(string codeId, int orientation) {
        if (!CN) {
            return;
        }
        jo.Call("LoadInteractionAd", codeId, orientation);
    }
    public static void LoadBanner(string codeId, int width, int height, int horizontal, int vertical) {
        if (!CN) {
            return;
        }
        jo.Call("LoadBanner", codeId, width, height, horizontal, vertical);
    }
    public static bool ShowBanner(string codeId) {
        if (!CN) {
            return false;
        }
        // Passes back the Java side's bool; AdManager treats true as shown and then stops trying
        // other sources.
        return jo.Call<bool>("ShowBanner", codeId);
    }
    public static void HideBanner(string codeId) {
        if (!CN) {
            return;
        }
        jo.Call("HideBanner", codeId);
    }
    public static bool CouldShowBanner(string codeId) {
        if (!CN) {
            return false;
        }
        return jo.Call<bool>("CouldShowBanner", codeId);
    }
    public static bool ShowReward(string codeId) {
        if (!CN) {
            return false;
        }
        return jo.Call<bool>("ShowRewardVideo", codeId);
    }
    public static bool ShowInter(string codeId) {
        if (!CN) {
            return false;
        }
        return jo.Call<bool>("ShowInterVideo", codeId);
    }
}
