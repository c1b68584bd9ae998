// Stand-in for the missing classes of the Google Mobile Ads SDK: loads succeed and shown ads run to their end.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, while the SDK starts itself up with the app id.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            private readonly AdRequest _request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                _request.Extras[key] = value;
                return this;
            }

            public Builder AddTestDevice(string deviceId)
            {
                _request.TestDevices.Add(deviceId);
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tag)
            {
                _request.TagForChildDirectedTreatment = tag;
                return this;
            }

            public AdRequest Build()
            {
                return _request;
            }
        }

        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();
        public List<string> TestDevices { get; } = new List<string>();
        public bool? TagForChildDirectedTreatment { get; private set; }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// What a banner and an interstitial share: a load that succeeds a frame later, unless the
    /// ad was destroyed meanwhile.
    /// </summary>
    public abstract class AdView
    {
        protected bool _destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// Never raised in this stub, so every load ends in OnAdLoaded, unlike the SDK, where a
        /// load can fail.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public AdRequest Request { get; private set; }

        public void LoadAd(AdRequest request)
        {
            Request = request;
            AdsDispatcher.Post(() =>
            {
                if (!_destroyed)
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
            });
        }

        public void Destroy()
        {
            _destroyed = true;
        }
    }

    public class BannerView : AdView
    {
        private AdPosition _position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _position = position;
        }

        public void Show()
        {
            if (!_destroyed)
            {
                Debug.Log("Ads stand-in: banner shown (" + _position + ")");
            }
        }

        /// <summary>
        /// Empty in this stub; in the SDK, Hide takes the banner off the screen.
        /// </summary>
        public void Hide()
        {
        }

        public void SetPosition(AdPosition position)
        {
            _position = position;
        }
    }

    public class InterstitialAd : AdView
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void Show()
        {
            if (_destroyed)
            {
                return;
            }

            Debug.Log("Ads stand-in: interstitial shown");
            AdsDispatcher.Post(() =>
            {
                if (!_destroyed)
                {
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                }
            });
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;
        private readonly AdsDispatcher _dispatcher = AdsDispatcher.Current;
        private bool _loaded;

        /// <summary>
        /// One for each run of the engine, as the SDK has one for each run of the app.
        /// </summary>
        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null || !_instance._dispatcher)
                {
                    _instance = new RewardBasedVideoAd();
                }
                return _instance;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public AdRequest Request { get; private set; }

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Request = request;
            _loaded = false;
            AdsDispatcher.Post(() =>
            {
                _loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>
        /// Plays nothing and ignores whether an ad was loaded: OnAdRewarded comes a frame later and
        /// OnAdClosed the frame after that, whereas the SDK shows a video and rewards only a
        /// watched one.
        /// </summary>
        public void Show()
        {
            _loaded = false;
            Debug.Log("Ads stand-in: rewarded video shown");
            AdsDispatcher.Post(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                AdsDispatcher.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
            });
        }
    }

    // Runs the SDK's callbacks on a later frame, from one object kept across scenes.
    internal class AdsDispatcher : MonoBehaviour
    {
        private static AdsDispatcher _instance;
        private readonly List<Action> _queue = new List<Action>();

        public static AdsDispatcher Current
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("GoogleMobileAds");
                    Object.DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AdsDispatcher>();
                }

                return _instance;
            }
        }

        public static void Post(Action action)
        {
            Current._queue.Add(action);
        }

        private void Update()
        {
            var actions = _queue.ToArray();
            _queue.Clear();
            foreach (var action in actions)
            {
                action();
            }
        }
    }
}
