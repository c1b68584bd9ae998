using System;
using GameFramework.Attributes;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GameFramework.Ads.Networks
{
    /// <summary>
    /// Сеть Admob.
    /// </summary>
    [CreateAssetMenu(fileName = "NetworkAdmob", menuName = "Modules/Ads/Networks/Admob")]
    public class AdsNetworkAdmob : AdsNetwork, IAdInterstitial, IAdBanner, IAdRewarded
    {
        /// <summary>
        /// Ключи и данные Admob.
        /// </summary>
        [Serializable]
        public struct AdmobKeys
        {
            [Header("Код приложения")]
            public string App;
            [Header("Код маленького банера")]
            public string Banner;
            [Header("Код полноэкранного банера")]
            public string Interstitial;
            [Header("Код видео за монетку")]
            public string Rewarded;

            [Header("Тестирование")]
            public bool TestMode;
            public string TestDeviceID;

            [Header("Игра для детей")]
            public bool ChildTag;
        }

        [FoldoutGroupClass("Android")]
        [SerializeField]
        private AdmobKeys _androidKeys = new AdmobKeys();

        [FoldoutGroupClass("iOS")]
        [SerializeField]
        private AdmobKeys _iosKeys = new AdmobKeys();

        /// <summary>
        /// When true, every request carries the npa=1 extra. Init sets it when there is no consent.
        /// </summary>
        private bool _npa = false;

        private BannerView _bannerAd;
        private BannerView _cachedBannerAd;
        private InterstitialAd _interstitialAd;
        private RewardBasedVideoAd _rewarded;
        /// <summary>
        /// Set when the reward is granted and read on close to choose between complete and cancel.
        /// </summary>
        private bool _rewardedComplete = false;

        public AdsNetworkAdmob()
        {
        }

        private AdmobKeys keys
        {
            get
            {
#if UNITY_IOS
                return _iosKeys;
#else
                return _androidKeys;
#endif
            }
        }

        private AdRequest GetRequest()
        {
            var builder = new AdRequest.Builder();

            if (_npa)
            {
                builder.AddExtra("npa", "1");
            }

            // Test mode returns early, so ChildTag is not applied to test requests.
            if (keys.TestMode)
            {
                return builder.AddTestDevice("SIMULATOR")
                .AddTestDevice(keys.TestDeviceID)
                .Build();
            }

            if (keys.ChildTag)
            {
                builder.TagForChildDirectedTreatment(true);
            }

            return builder.Build();
        }

        /// <summary>
        /// The banner is preloaded hidden into the cache. ShowBanner moves it to display and starts
        /// loading the next one.
        /// </summary>
        private void RequestBannerAd()
        {
            if (string.IsNullOrEmpty(keys.Banner))
            {
                return;
            }

            // Destroy cached banner
            if (_cachedBannerAd != null)
            {
                _cachedBannerAd.Destroy();
            }

            // Not ready until the new cache finishes loading.
            IsReadyBanner = false;

            // Create new cache for next banner show
            _cachedBannerAd = new BannerView(keys.Banner, AdSize.SmartBanner, AdPosition.Bottom);
            _cachedBannerAd.OnAdLoaded += OnBannerAdLoaded;
            _cachedBannerAd.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                Debug.Log("AdMob Interstitial load failed" + "\n" + args.Message);
            };
            _cachedBannerAd.LoadAd(GetRequest());
            // Hidden straight after creation, so the loaded banner stays invisible until
            // ShowBanner.
            _cachedBannerAd.Hide();
        }

        private void OnBannerAdLoaded(object sender, EventArgs e)
        {
            IsReadyBanner = true;
            _cachedBannerAd.OnAdLoaded -= OnBannerAdLoaded;
        }

        // Загрузка ролика
        private void RequestInterstitialAd()
        {
            if (string.IsNullOrEmpty(keys.Interstitial))
            {
                return;
            }

            // Пересоздания состояния ролика
            if (_interstitialAd != null)
            {
                // An interstitial object serves one show, so the old one is destroyed before it is
                // replaced.
                _interstitialAd.Destroy();
            }

            IsReadyInterstitial = false;

            _interstitialAd = new InterstitialAd(keys.Interstitial);
            _interstitialAd.OnAdClosed += OnInterstitialClosed;
            _interstitialAd.OnAdLoaded += OnInterstitialAdLoaded;
            _interstitialAd.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                Debug.Log("AdMob Interstitial load failed" + "\n" + args.Message);
            };

            _interstitialAd.LoadAd(GetRequest());
        }

        private void RequestRewardedAd()
        {
            if (string.IsNullOrEmpty(keys.Rewarded))
            {
                return;
            }

            // The rewarded object is a shared instance, so only a new load is requested here.
            IsReadyRewarded = false;

            // Needs InitRewardedAd to have run first, which Init does.
            _rewarded.LoadAd(GetRequest(), keys.Rewarded);
        }

        private void InitRewardedAd()
        {
            _rewarded = RewardBasedVideoAd.Instance;
            // These handlers are attached to a shared instance. Each Init call adds another set.
            _rewarded.OnAdClosed += OnRewardedAdClosed;
            _rewarded.OnAdLoaded += OnRewardedAdLoaded;
            _rewarded.OnAdRewarded += OnRewardedVideo;
            _rewarded.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                Debug.Log("AdMob Rewarded load failed" + "\n" + args.Message);
            };
        }

        // Ролик за монетку OK
        private void OnRewardedVideo(object o, Reward reward)
        {
            // The flag is set before notifying, so the close handler skips the cancel call.
            _rewardedComplete = true;
            _events.OnRewardedComplete();
        }

        private void OnRewardedAdLoaded(object sender, EventArgs e)
        {
            IsReadyRewarded = true;
        }

        private void OnRewardedAdClosed(object o, EventArgs eventArgs)
        {
            // A close without a granted reward counts as a cancel.
            if (!_rewardedComplete)
            {
                _events.OnRewardedCanceled();
            }

            _rewardedComplete = false;

            // The next video starts loading before the module is told the video closed.
            RequestRewardedAd();
            _events.OnRewardedClose();
        }

        private void OnInterstitialAdLoaded(object sender, EventArgs e)
        {
            IsReadyInterstitial = true;
        }

        // Полноэкранный ролик закрыт
        private void OnInterstitialClosed(object sender, EventArgs eventArgs)
        {
            // A new interstitial is requested before the module learns of the close, so loading
            // starts as early as possible.
            RequestInterstitialAd();
            _events.OnInterstitailClose();
        }

        private void OnBannerShown(object sender, EventArgs eventArgs)
        {
            _events.OnBannerShown();
        }

        private void OnBannerClosed(object sender, EventArgs eventArgs)
        {
            _events.OnBannerHidden();
        }

        /// <summary>
        /// Инициализация Admob.
        /// </summary>
        public override void Init(IAdNetworkEvents events, bool hasConsent)
        {
            base.Init(events, hasConsent);
            _npa = !hasConsent;

            // Initialize runs before any ad object is created below.
            MobileAds.Initialize(keys.App);
            InitRewardedAd();

            RequestInterstitialAd();
            RequestBannerAd();
            RequestRewardedAd();
        }

        public void ShowInterstitial()
        {
            _interstitialAd.Show();
        }

        public void ShowBanner(BannerPosition position)
        {
            // With no cached banner (empty key or no cache yet), nothing is shown.
            if (_cachedBannerAd != null)
            {
                if (_bannerAd != null)
                {
                    _bannerAd.Destroy();
                }

                // The cache becomes the displayed banner, then the next one is preloaded at once.
                _bannerAd = _cachedBannerAd;
                _cachedBannerAd = null;
                RequestBannerAd();

                // Only Top maps to the top; every other position goes to the bottom.
                _bannerAd.SetPosition(position == BannerPosition.Top ? AdPosition.Top : AdPosition.Bottom);
                _bannerAd.Show();
            }
        }

        public void HideBanner()
        {
            if (_bannerAd != null)
            {
                _bannerAd.Destroy();
                _bannerAd = null;
            }
        }

        public void ShowRewarded()
        {
            // If nothing is loaded, nothing is shown and no callback follows.
            if (_rewarded.IsLoaded())
            {
                _rewarded.Show();
            }
        }
    }
}
