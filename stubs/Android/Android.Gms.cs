// Stand-in for Google Play services (Android.Gms.Common, Android.Gms.Ads, .Ads.Reward,
// .Ads.Identifier) as far as this app calls them. Play services are available. Ads load at once
// (the listener hears of it on the main thread); showing an interstitial opens and closes it; a
// rewarded video opens, starts, rewards (HeadlessAndroid.AdNetwork.RewardAmount / RewardType: 1 and
// "reward" unless a test sets them) and closes. Nothing is fetched from an ad network. The
// advertising id is HeadlessAndroid.AdNetwork.AdvertisingId (fixed format, a test can set it).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using HeadlessAndroid;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;

        public ConnectionResult(int statusCode)
        {
            ErrorCode = statusCode;
        }

        public int ErrorCode { get; }

        public string ErrorMessage => null;

        public bool HasResolution => false;

        public override string ToString() => "ConnectionResult{statusCode=" + ErrorCode + ", resolution=null, message=null}";
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public const int GooglePlayServicesVersionCode = 12451000;

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always reports success without checking the device, unlike the real call, which can also
        /// return ServiceMissing or an update-required or disabled code.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing || errorCode == ConnectionResult.ServiceVersionUpdateRequired || errorCode == ConnectionResult.ServiceDisabled;

        public Dialog GetErrorDialog(Activity activity, int errorCode, int requestCode) => new Dialog("Google Play services error " + errorCode);

        public bool ShowErrorDialogFragment(Activity activity, int errorCode, int requestCode)
        {
            if (errorCode == ConnectionResult.Success) return false;
            GetErrorDialog(activity, errorCode, requestCode).Show();
            return true;
        }
    }
}

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        internal AdRequest(IReadOnlyList<string> testDevices)
        {
            TestDevices = testDevices;
        }

        internal IReadOnlyList<string> TestDevices { get; }

        public class Builder : Java.Lang.Object
        {
            readonly List<string> mlstTestDevices = new List<string>();

            public Builder()
            {
            }

            public Builder AddTestDevice(string deviceId)
            {
                mlstTestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => new AdRequest(mlstTestDevices.ToArray());
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        protected AdListener()
        {
        }

        protected AdListener(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdLeftApplication()
        {
        }

        public virtual void OnAdOpened()
        {
        }

        public virtual void OnAdLoaded()
        {
        }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>Full width; 50 dp high on a phone.</summary>
        public static AdSize SmartBanner { get; } = new AdSize(-1, -2);
    }

    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode)
        {
            lock (AdNetwork.Shown) AdNetwork.ApplicationId = applicationCode;
        }

        public static Reward.IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => new Reward.RewardedVideoAd();
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public bool IsLoaded { get; private set; }

        internal Reward.IRewardedVideoAdListener RewardedVideoAdListener { get; private set; }

        public void SetRewardedVideoAdListener(Reward.IRewardedVideoAdListener listener) => RewardedVideoAdListener = listener;

        /// <summary>
        /// Marks the ad loaded on the next loop turn, whatever the request or AdUnitId holds; the
        /// real call fetches an ad from the network and can report OnAdFailedToLoad, which this
        /// stub never calls.
        /// </summary>
        public void LoadAd(AdRequest request) => Host.Loop.Post(() =>
        {
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        });

        /// <summary>Shows the ad full screen; the user closes it.</summary>
        public void Show()
        {
            if (!IsLoaded) return;
            IsLoaded = false;
            AdNetwork.Record(AdUnitId, "interstitial");
            // Opened and closed fire together in one posted step, whereas on a device OnAdClosed
            // waits until the user dismisses the ad.
            Host.Loop.Post(() =>
            {
                AdListener?.OnAdOpened();
                AdListener?.OnAdClosed();
            });
        }
    }

    /// <summary>A banner: loads at once and shows nothing.</summary>
    public class AdView : ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public string AdUnitId { get; set; }

        public AdSize AdSize { get; set; }

        public AdListener AdListener { get; set; }

        /// <summary>
        /// Records a banner as shown as soon as it loads, with no fetch and no failure path; Pause,
        /// Resume and Destroy below do nothing here.
        /// </summary>
        public void LoadAd(AdRequest request) => Host.Loop.Post(() =>
        {
            AdNetwork.Record(AdUnitId, "banner");
            AdListener?.OnAdLoaded();
        });

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public void Destroy()
        {
        }
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem
    {
        int Amount { get; }

        string Type { get; }
    }

    public interface IRewardedVideoAdListener : Android.Runtime.IJavaObject
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoStarted();
    }

    public interface IRewardedVideoAd
    {
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        bool IsLoaded { get; }
        void LoadAd(string adUnitId, AdRequest request);
        void Show();
        void Pause(Context context);
        void Resume(Context context);
        void Destroy(Context context);
    }

    internal sealed class RewardItem : IRewardItem
    {
        public RewardItem(int amount, string type)
        {
            Amount = amount;
            Type = type;
        }

        public int Amount { get; }

        public string Type { get; }
    }

    internal sealed class RewardedVideoAd : IRewardedVideoAd
    {
        string mstrAdUnitId;

        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(string adUnitId, AdRequest request)
        {
            mstrAdUnitId = adUnitId;
            Host.Loop.Post(() =>
            {
                IsLoaded = true;
                RewardedVideoAdListener?.OnRewardedVideoAdLoaded();
            });
        }

        /// <summary>The video plays to its end: the reward is granted, then the user closes the ad.</summary>
        public void Show()
        {
            if (!IsLoaded) return;
            IsLoaded = false;
            AdNetwork.Record(mstrAdUnitId, "rewarded");
            var reward = new RewardItem(AdNetwork.RewardAmount, AdNetwork.RewardType);
            // The reward is granted on every show, before the close, in one posted step; a real
            // rewarded video rewards only after the user has watched it and can close without any
            // reward.
            Host.Loop.Post(() =>
            {
                var l = RewardedVideoAdListener;
                if (l == null) return;
                l.OnRewardedVideoAdOpened();
                l.OnRewardedVideoStarted();
                l.OnRewarded(reward);
                l.OnRewardedVideoAdClosed();
            });
        }

        public void Pause(Context context)
        {
        }

        public void Resume(Context context)
        {
        }

        public void Destroy(Context context)
        {
        }
    }
}

namespace Android.Gms.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        /// <summary>
        /// Answers at once from AdNetwork on any thread; the real call does blocking work and
        /// throws IllegalStateException when made on the main thread.
        /// </summary>
        public static Info GetAdvertisingIdInfo(Context context) => new Info(AdNetwork.AdvertisingId, AdNetwork.LimitAdTracking);

        public class Info : Java.Lang.Object
        {
            public Info(string advertisingId, bool limitAdTrackingEnabled)
            {
                Id = advertisingId;
                IsLimitAdTrackingEnabled = limitAdTrackingEnabled;
            }

            public string Id { get; }

            public bool IsLimitAdTrackingEnabled { get; }
        }
    }
}

namespace HeadlessAndroid
{
    /// <summary>The ad network's side.</summary>
    public static class AdNetwork
    {
        /// <summary>The reward a rewarded video grants (the ad unit's configured reward).</summary>
        public static int RewardAmount { get; set; } = 1;

        public static string RewardType { get; set; } = "reward";

        /// <summary>The device's advertising id (format of a real one: a UUID).</summary>
        public static string AdvertisingId { get; set; } = "38400000-8cf0-11bd-b23e-10b96e40000d";

        public static bool LimitAdTracking { get; set; }

        /// <summary>The application id passed to MobileAds.Initialize.</summary>
        public static string ApplicationId { get; internal set; }

        /// <summary>Every ad shown: its unit id and kind (interstitial, rewarded, banner).</summary>
        public static List<(string AdUnitId, string Kind)> Shown { get; } = new List<(string, string)>();

        internal static void Record(string adUnitId, string kind)
        {
            lock (Shown) Shown.Add((adUnitId, kind));
        }
    }
}
