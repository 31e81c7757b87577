// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an ad loads (OnAdLoaded) on a later
// frame while the device is online and fails to load (OnAdFailedToLoad) while it is offline; a
// shown ad writes its lines and plays through on a later frame; a banner writes a line when shown
// or hidden.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>For tests: whether this network has an ad to give.</summary>
        public static bool Fill = true;

        public static void Initialize(string appId) { }

        /// <summary>Answers a load on the next frame, as the network would.</summary>
        internal static void Load(Action<bool> answer)
        {
            UnityEngine.Host.NextFrame(() => answer(Fill && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable));
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public enum AdPosition { Center }

    public class AdSize
    {
        public static readonly AdSize MediumRectangle = new AdSize();
    }

    /// <summary>What the full screen ads share: loading, and the events of a load.</summary>
    public abstract class FullScreenAd
    {
        private bool m_Loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded() { return m_Loaded; }

        protected void Load()
        {
            MobileAds.Load(loaded =>
            {
                m_Loaded = loaded;
                (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>Plays the loaded ad through on the next frame: started, rewarded (reward ads), closed.</summary>
        protected void Play(string kind, EventHandler<EventArgs> started, EventHandler<EventArgs> rewarded)
        {
            m_Loaded = false;
            UnityEngine.Host.NextFrame(() =>
            {
                UnityEngine.Host.Print("[AdMob] " + kind + " started");
                started?.Invoke(this, EventArgs.Empty);
                if (rewarded != null) UnityEngine.Host.Print("[AdMob] " + kind + " rewarded");
                rewarded?.Invoke(this, EventArgs.Empty);
                UnityEngine.Host.Print("[AdMob] " + kind + " closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        internal static RewardBasedVideoAd s_Instance;

        public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        public void Show() { Play("reward video", OnAdStarted, OnAdRewarded); }
    }

    public class InterstitialAd : FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdOpening;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Load(); }

        public void Show() { Play("interstitial", OnAdOpening, null); }
    }

    public class BannerView
    {
        private readonly string m_AdUnitId;
        private bool m_Destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_AdUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            MobileAds.Load(loaded =>
            {
                if (!m_Destroyed) (loaded ? OnAdLoaded : OnAdFailedToLoad)?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Show() { UnityEngine.Host.Print("[AdMob] banner " + m_AdUnitId + " shown"); }

        public void Hide() { UnityEngine.Host.Print("[AdMob] banner " + m_AdUnitId + " hidden"); }

        public void Destroy() { m_Destroyed = true; }
    }
}
