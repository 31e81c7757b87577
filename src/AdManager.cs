/*
 * Shows rewarded videos, interstitials and two medium-rectangle banners from three sources in a
 * fixed order: ByteDanceManager first, then Unity Ads, then Google Mobile Ads. It pauses the game
 * when an ad starts and resumes it when the ad ends. Init must run first, because it builds the
 * one shared AdRequest and starts every load. The Google Mobile Ads handlers only enqueue a
 * MobInfo value under a lock, and Update drains that queue on the frame loop. There it resumes the
 * game, grants rewards and schedules reload retries whose delay doubles after each failure. Update
 * also counts the time since the last interstitial and opens a no-network window.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 广告管理器
/// </summary>
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    private static AdManager m_Instance;
    /// <summary>
    /// Adds this component to GameManager's game object on first access and returns that same
    /// component afterwards.
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameManager.Instance.gameObject.AddComponent<AdManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 看广告视频的奖励
    /// </summary>
    private Action m_RewardVideoFinish;

    /// <summary>
    /// AdMob错误信息
    /// </summary>
    private Queue<MobInfo> m_AdmobInfos = new Queue<MobInfo>();

    /// <summary>
    /// AdMob错误信息
    /// </summary>
    private enum MobInfo
    {
        /// <summary>
        /// One value per Google Mobile Ads event; the handlers below enqueue these, and Update
        /// switches on them in arrival order.
        /// </summary>
        RewardStart,
        RewardClosed,
        Reward,
        RewardLoadFailed,
        RewardLoaded,
        InterStart,
        InterClosed,
        InterLoadFailed,
        InterLoaded,
        BannerMedLoaded1,
        BannerMedLoadFailed1,
        BannerMedLoaded2,
        BannerMedLoadFailed2,
        BannerDownLoaded,
        BannerDownLoadFailed,
    }

    /// <summary>
    /// AdMob Ad
    /// </summary>
    private RewardBasedVideoAd m_RewardVideo;
    private InterstitialAd m_InterVideo;
    private BannerView m_BannerAdMobMed1;
    private BannerView m_BannerAdMobMed2;
    private BannerView m_BannerAdMobDown;
    /// <summary>
    /// Built once in Init and passed to every Google Mobile Ads load and retry, so the Load methods
    /// must run after Init has set it.
    /// </summary>
    private AdRequest m_Request;

    /// <summary>
    /// Update sets the Med1 and Med2 flags true on the matching loaded event and false on failure,
    /// and each LoadBannerMed call clears its flag; ShowBannerMed1/2 show a Google Mobile Ads
    /// banner only while its flag is true.
    /// </summary>
    public bool m_LoadedAdMobMed1 { get; private set; }
    public bool m_LoadedAdMobMed2 { get; private set; }
    public bool m_LoadedAdMobDown { get; private set; }

    /// <summary>
    /// 可以暂停
    /// </summary>
    private bool m_CanPause;

    /// <summary>
    /// Reload delays in seconds: each failure schedules a reload after the current value and then
    /// doubles it, and each success resets it to 3, so consecutive failures wait 3, 6, 12, 24
    /// seconds.
    /// </summary>
    private int m_BannerDownDelayTime = 3;
    private int m_BannerMed1DelayTime = 3;
    private int m_BannerMed2DelayTime = 3;
    private int m_RewardVideoDelayTime = 3;
    private int m_InterVideoDelayTime = 3;


    /// <summary>
    /// 距离上一次插屏广告的时间
    /// </summary>
    private float m_Timer;

    /// <summary>
    /// 暂停
    /// </summary>
    public void OnApplicationPause(bool value)
    {
        // Unity calls this with true when the app goes to the background and false when it
        // returns; it goes through the same PauseGame as the ad start and close paths.
        PauseGame(value);
    }

    /// <summary>
    /// 延迟暂停
    /// </summary>
    public void DelayPause()
    {
        // Pausing stays blocked until the coroutine below ends; AddCoroutine replaces a running
        // coroutine under the same key, so a second call restarts the full wait.
        m_CanPause = false;
        CoroutineManager.Instance.AddCoroutine("DelayPause", DelayPauseCoroutine());
    }
    private IEnumerator DelayPauseCoroutine()
    {
        // Real time, so the wait still ends while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(15);
        m_CanPause = true;
    }


    /// <summary>
    /// 暂停游戏
    /// </summary>
    private void PauseGame(bool value)
    {
        if (value)
        {
            // Until a DelayPause wait has finished, pause requests change nothing, not even the
            // sound, and before Init the flag is still false; resume requests are not blocked.
            if (!m_CanPause)
            {
                return;
            }

            SoundManager.Instance.SetSoundScale(0);
            // The sound is muted first, but while the result window is active no pause window
            // opens and the time scale is left unchanged.
            Window_Result result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
            if (result != null && result.gameObject.activeInHierarchy)
            {
                return;
            }
            WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
            Time.timeScale = 0;
        }
        else
        {
            SoundManager.Instance.SetSoundScale(1);
            // The sound returns, but if the pause window is active the time scale is left at 0 so
            // that window keeps the game stopped.
            Window_Pause pause = WindowManager.Instance.GetWindow<Window_Pause>(WindowName.Window_Pause);
            if (pause != null && pause.gameObject.activeInHierarchy)
            {
                return;
            }
            Time.timeScale = 1;
        }
    }

    private void Update()
    {
        // The handlers enqueue under the same lock, so this loop empties every event gathered
        // since the last frame and runs the pause, reward and reload work here rather than inside
        // the handlers.
        lock (m_AdmobInfos)
        {
            while (m_AdmobInfos.Count > 0)
            {
                switch (m_AdmobInfos.Dequeue())
                {
                    case MobInfo.RewardStart:
                        PauseGame(true);
                        break;

                    case MobInfo.RewardClosed:
                        PauseGame(false);
                        // The rewarded ad is reloaded after every close so that the next
                        // ShowRewardAd can use it.
                        m_RewardVideo.LoadAd(m_Request, AppConst.AdMobRewardID);
                        break;

                    case MobInfo.Reward:
                        if (m_RewardVideoFinish != null)
                        {
                            m_RewardVideoFinish();
                        }
                        break;

                    case MobInfo.RewardLoaded:
                        m_RewardVideoDelayTime = 3;
                        break;

                    case MobInfo.RewardLoadFailed:
                        // Retries after the current delay and then doubles it; DelayStart waits in
                        // scaled time, so a retry scheduled while Time.timeScale is 0 does not
                        // fire until time runs again.
                        CoroutineManager.Instance.DelayStart(m_RewardVideoDelayTime, () =>
                        {
                            m_RewardVideo.LoadAd(m_Request, AppConst.AdMobRewardID);
                        });
                        m_RewardVideoDelayTime *= 2;
                        break;

                    case MobInfo.InterStart:
                        PauseGame(true);
                        break;

                    // Resumes, then reloads the same interstitial object for the next ShowInter
                    // instead of building a new one.
                    case MobInfo.InterClosed:
                        PauseGame(false);
                        m_InterVideo.LoadAd(m_Request);
                        break;

                    case MobInfo.InterLoaded:
                        m_InterVideoDelayTime = 3;
                        break;

                    case MobInfo.InterLoadFailed:
                        CoroutineManager.Instance.DelayStart(m_InterVideoDelayTime, () =>
                        {
                            m_InterVideo.LoadAd(m_Request);
                        });
                        m_InterVideoDelayTime *= 2;
                        break;

                    case MobInfo.BannerMedLoaded1:
                        m_LoadedAdMobMed1 = true;
                        m_BannerMed1DelayTime = 3;
                        break;

                    // Retries through LoadBannerMed1, which destroys this banner view and builds a
                    // new one.
                    case MobInfo.BannerMedLoadFailed1:
                        m_LoadedAdMobMed1 = false;
                        CoroutineManager.Instance.DelayStart(m_BannerMed1DelayTime, () =>
                        {
                            LoadBannerMed1();
                        });
                        m_BannerMed1DelayTime *= 2;
                        break;

                    case MobInfo.BannerMedLoaded2:
                        m_LoadedAdMobMed2 = true;
                        m_BannerMed2DelayTime = 3;
                        break;

                    case MobInfo.BannerMedLoadFailed2:
                        m_LoadedAdMobMed2 = false;
                        CoroutineManager.Instance.DelayStart(m_BannerMed2DelayTime, () =>
                        {
                            LoadBannerMed2();
                        });
                        m_BannerMed2DelayTime *= 2;
                        break;
                }
            }
        }

        // Scaled frame time, so this count stops while the game is paused at Time.timeScale 0;
        // ShowInter compares it with 180 seconds.
        m_Timer += Time.deltaTime;
        // From level 3 on, a lost network opens the lack-of-network window and closes the pause
        // window; while that window is active the check returns early each frame.
        if (Application.internetReachability == NetworkReachability.NotReachable && GameDataManager.LevelNow > 2)
        {
            Window_CW window = WindowManager.Instance.GetWindow<Window_CW>(WindowName.Window_CW);
            if (window != null && window.gameObject.activeInHierarchy)
            {
                return;
            }
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowLackNet();
            WindowManager.Instance.CloseWindow(WindowName.Window_Pause);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Both SDKs are initialized and the shared request is built before any Load method uses
        // them.
        Advertisement.Initialize(AppConst.UnityAdId, false);
        MobileAds.Initialize(AppConst.AdMobID);

        m_Request = new AdRequest.Builder().Build();

        LoadBannerMed1();
        LoadBannerMed2();
        LoadRewardVideo();
        LoadInter();

        ByteDanceManager.Init(AppConst.ByteDanceAppID, AppConst.ByteDanceAppName, false);
        // Banner size is 600 by 500 times UIRoot's ad scale, truncated to whole pixels; for
        // example, a scale of 0.5 gives 300 by 250.
        ByteDanceManager.LoadBanner(AppConst.ByteDanceMed1ID, (int)(600f * UIRoot.Instance.m_AdScale), (int)(500f * UIRoot.Instance.m_AdScale), 0, 0);
        ByteDanceManager.LoadBanner(AppConst.ByteDanceMed2ID, (int)(600f * UIRoot.Instance.m_AdScale), (int)(500f * UIRoot.Instance.m_AdScale), 0, 0);
        ByteDanceManager.LoadRewardVideo(AppConst.ByteDanceRewardVideoID, 1);
        ByteDanceManager.LoadInterVideo(AppConst.ByteDanceInterID, 1);

        // Starts the 15-second block on pausing right after setup, so ad starts and app pauses in
        // that window do not open the pause window.
        DelayPause();
    }

    public void LoadRewardVideo()
    {
        // The plugin's shared rewarded-video object; the handlers are attached before LoadAd so
        // the load result reaches the queue.
        m_RewardVideo = RewardBasedVideoAd.Instance;
        m_RewardVideo.OnAdStarted += OnMobRewardStart;
        m_RewardVideo.OnAdClosed += OnMobRewardClosed;
        m_RewardVideo.OnAdRewarded += OnMobReward;
        m_RewardVideo.OnAdFailedToLoad += OnMobRewardLoadFailed;
        m_RewardVideo.OnAdLoaded += OnMobRewardLoaded;
        m_RewardVideo.LoadAd(m_Request, AppConst.AdMobRewardID);
    }
    public void LoadInter()
    {
        // After a close or a failed load, Update reloads this same object; LoadInter itself runs
        // only from Init.
        m_InterVideo = new InterstitialAd(AppConst.AdMobInterID);
        m_InterVideo.OnAdOpening += OnMobInterStart;
        m_InterVideo.OnAdClosed += OnMobInterClosed;
        m_InterVideo.OnAdFailedToLoad += OnMobInterLoadFailed;
        m_InterVideo.OnAdLoaded += OnMobInterLoaded;
        m_InterVideo.LoadAd(m_Request);
    }
    public void LoadBannerMed1()
    {
        // The flag drops before the old view is destroyed, so ShowBannerMed1 cannot show a banner
        // that is still loading.
        m_LoadedAdMobMed1 = false;
        if (m_BannerAdMobMed1 != null)
        {
            m_BannerAdMobMed1.Destroy();
        }
        m_BannerAdMobMed1 = new BannerView(AppConst.AdMobBannerMed1ID, AdSize.MediumRectangle, AdPosition.Center);
        m_BannerAdMobMed1.OnAdLoaded += OnMobBannerMedLoaded1;
        m_BannerAdMobMed1.OnAdFailedToLoad += OnMobBannerMedLoadFailed1;
        m_BannerAdMobMed1.LoadAd(m_Request);
        // Hidden right after the load starts, so the banner stays off screen until ShowBannerMed1.
        m_BannerAdMobMed1.Hide();
    }
    public void LoadBannerMed2()
    {
        m_LoadedAdMobMed2 = false;
        if (m_BannerAdMobMed2 != null)
        {
            m_BannerAdMobMed2.Destroy();
        }
        m_BannerAdMobMed2 = new BannerView(AppConst.AdMobBannerMed2ID, AdSize.MediumRectangle, AdPosition.Center);
        m_BannerAdMobMed2.OnAdLoaded += OnMobBannerMedLoaded2;
        m_BannerAdMobMed2.OnAdFailedToLoad += OnMobBannerMedLoadFailed2;
        m_BannerAdMobMed2.LoadAd(m_Request);
        m_BannerAdMobMed2.Hide();
    }
    public void ShowBannerMed1()
    {
        // ByteDanceManager takes precedence; a false return, which includes every call outside
        // Simplified Chinese, falls through to the Google Mobile Ads banner, and that banner shows
        // only once it has loaded.
        if (ByteDanceManager.ShowBanner(AppConst.ByteDanceMed1ID))
        {
            return;
        }
        if (m_LoadedAdMobMed1)
        {
            m_BannerAdMobMed1.Show();
        }
    }
    public void HideBannerMed1()
    {
        // Both sources are hidden because either one may be on screen; the null check covers calls
        // made before the view exists.
        if (m_BannerAdMobMed1 != null)
        {
            m_BannerAdMobMed1.Hide();
        }
        ByteDanceManager.HideBanner(AppConst.ByteDanceMed1ID);
    }

    /// <summary>
    /// Same precedence and fallback as ShowBannerMed1, applied to the second banner.
    /// </summary>
    public void ShowBannerMed2()
    {
        if (ByteDanceManager.ShowBanner(AppConst.ByteDanceMed2ID))
        {
            return;
        }
        if (m_LoadedAdMobMed2)
        {
            m_BannerAdMobMed2.Show();
        }
    }
    public void HideBannerMed2()
    {
        if (m_BannerAdMobMed2 != null)
        {
            m_BannerAdMobMed2.Hide();
        }
        ByteDanceManager.HideBanner(AppConst.ByteDanceMed2ID);
    }


    /// <summary>
    /// 展示插屏视频
    /// </summary>
    public void ShowInter()
    {
        // Does nothing for users who removed ads, or when less than 180 seconds of scaled play
        // time has passed since the last interstitial; with m_Timer at 120 nothing shows and the
        // timer keeps running.
        if (GameDataManager.RemoveAd)
        {
            return;
        }

        if (m_Timer < 180)
        {
            return;
        }

        // Sources are tried in order and the first one that shows wins; the timer resets and the
        // game pauses only when one of them shows.
        if (ByteDanceManager.ShowInter(AppConst.ByteDanceInterID))
        {
            m_Timer = 0;
            PauseGame(true);
            return;
        }

        if (Advertisement.IsReady(AppConst.UnityInterPlaceId))
        {
            // Unity Ads ends through HandleInterResult, while Google Mobile Ads ends through the
            // InterClosed event handled in Update.
            var options = new ShowOptions { resultCallback = HandleInterResult };
            Advertisement.Show(AppConst.UnityInterPlaceId, options);
        }
        else if (m_InterVideo.IsLoaded())
        {
            m_InterVideo.Show();
        }
        else
        {
            // Nothing was ready, so the timer is not reset and the next call tries again at once.
            return;
        }
        m_Timer = 0;
        PauseGame(true);
    }

    /// <summary>
    /// 展示激励视频
    /// </summary>
    public void ShowRewardAd(Action FinishCallBack = null)
    {
        // Same source order as ShowInter, without the timer or RemoveAd checks; the reward arrives
        // through OnByteDanceReward, HandleRewardResult on Finished, or the Reward event in
        // Update.
        if (ByteDanceManager.ShowReward(AppConst.ByteDanceRewardVideoID))
        {
            m_RewardVideoFinish = FinishCallBack;
            PauseGame(true);
            return;
        }

        if (Advertisement.IsReady(AppConst.UnityRewardPlaceId))
        {
            var options = new ShowOptions { resultCallback = HandleRewardResult };
            Advertisement.Show(AppConst.UnityRewardPlaceId, options);
        }
        else if (m_RewardVideo.IsLoaded())
        {
            m_RewardVideo.Show();
        }
        else
        {
            // With no ad ready, the lack-of-ad window opens and the callback is not stored.
            WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowLackAD();
            return;
        }
        m_RewardVideoFinish = FinishCallBack;
        PauseGame(true);
    }

    /// <summary>
    /// Unity激励视频结果回调
    /// </summary>
    private void HandleRewardResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished Unity Ads video grants the reward; skipped and failed videos just
            // resume the game.
            case ShowResult.Finished:
                PauseGame(false);
                if (m_RewardVideoFinish != null)
                {
                    m_RewardVideoFinish();
                }
                break;

            case ShowResult.Failed:
                PauseGame(false);
                break;

            case ShowResult.Skipped:
                PauseGame(false);
                break;
        }
    }
    /// <summary>
    /// Unity插屏广告结果回调
    /// </summary>
    private void HandleInterResult(ShowResult result)
    {
        // Every outcome resumes the game, since an interstitial grants nothing.
        switch (result)
        {
            case ShowResult.Finished:
                PauseGame(false);
                break;

            case ShowResult.Failed:
                PauseGame(false);
                break;

            case ShowResult.Skipped:
                PauseGame(false);
                break;
        }
    }


    /// <summary>
    /// AdMob激励视频事件广告
    /// </summary>
    public void OnMobRewardStart(object sender, EventArgs args)
    {
        // Runs inside the Google Mobile Ads event and only records it; the lock matches the one in
        // Update, so enqueuing and draining never overlap.
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.RewardStart);
        }
    }
    public void OnMobRewardClosed(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.RewardClosed);
        }
    }
    public void OnMobReward(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.Reward);
        }
    }
    public void OnMobRewardLoaded(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.RewardLoaded);
        }
    }
    public void OnMobRewardLoadFailed(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.RewardLoadFailed);
        }
    }


    /// <summary>
    /// AdMob插屏视频事件广告
    /// </summary>
    public void OnMobInterStart(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.InterStart);
        }
    }
    public void OnMobInterLoaded(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.InterLoaded);
        }
    }
    public void OnMobInterClosed(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.InterClosed);
        }
    }
    public void OnMobInterLoadFailed(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.InterLoadFailed);
        }
    }


    /// <summary>
    /// AdMob横幅视频事件广告
    /// </summary>
    public void OnMobBannerMedLoaded1(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.BannerMedLoaded1);
        }
    }
    public void OnMobBannerMedLoadFailed1(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.BannerMedLoadFailed1);
        }
    } 
    
    public void OnMobBannerMedLoaded2(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.BannerMedLoaded2);
        }
    }
    public void OnMobBannerMedLoadFailed2(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.BannerMedLoadFailed2);
        }
    }


    public void OnMobBannerDownLoaded(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.BannerDownLoaded);
        }
    }
    public void OnMobBannerDownLoadFailed(object sender, EventArgs args)
    {
        lock (m_AdmobInfos)
        {
            m_AdmobInfos.Enqueue(MobInfo.BannerDownLoadFailed);
        }
    }

    /// <summary>
    /// ByteDance激励视频事件
    /// </summary>
    public void OnByteDanceVideoStart(string codeId)
    {
        // The code id is ignored; start and close pause and resume the game the same way as the
        // other sources.
        PauseGame(true);
    }
    public void OnByteDanceVideoClose(string codeId)
    {
        PauseGame(false);
    }
    public void OnByteDanceReward(string codeId)
    {
        // Runs the callback that ShowRewardAd stored, if there is one.
        if (m_RewardVideoFinish != null)
        {
            m_RewardVideoFinish();
        }
    }
}
