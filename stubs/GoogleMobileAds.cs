// Stand-in for the Google Mobile Ads plug-in: no network and no ads; a load makes an ad ready and a show uses it up.
// A full-screen ad object is for one use: once shown, it loads no more.
using System;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public double Amount;
    }

    public class InterstitialAd
    {
        // How many full-screen ads were shown, so that a run can tell.
        public static int shown;
        bool loaded, used;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = !used; }
        public bool IsLoaded() => loaded;
        public void Show() { loaded = false; used = true; shown++; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        // What a watched ad rewards, as the ad unit is set up.
        public Reward reward = new Reward { Amount = 1 };
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            OnAdRewarded?.Invoke(this, reward);
        }
    }
}
