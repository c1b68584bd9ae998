using System.Collections.Generic;
using System.Linq;
using GameFramework;
using GameFramework.Ads;
using GameFramework.Ads.Common;
using GameFramework.Ads.Networks;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Ads in the running game: the core's GameModuleAds with the shipped DataAds, the Admob
    /// network and the SDK stand-in.
    /// </summary>
    public class AdsTests
    {
        /// <summary>
        /// The exact line for a banner at the bottom; the position in parentheses follows
        /// DataAds.BannerPosition, as the Top case below shows.
        /// </summary>
        private const string Banner = "Ads stand-in: banner shown (Bottom)";
        private const string Interstitial = "Ads stand-in: interstitial shown";
        private const string Rewarded = "Ads stand-in: rewarded video shown";

        /// <summary>
        /// Records fullscreen events and rewarded awards in arrival order, so tests can assert the
        /// Shown sequence, true when an ad opens and false when it closes, and every award sent.
        /// </summary>
        private class Listener : IGameEventListener<EventAdsFullscreen>, IGameEventListener<EventAdsRewardedComplete>
        {
            public readonly List<EventAdsFullscreen> Fullscreen = new List<EventAdsFullscreen>();
            public readonly List<int> Awards = new List<int>();

            public void OnGameEvent(EventAdsFullscreen arg)
            {
                Fullscreen.Add(arg);
            }

            public void OnGameEvent(EventAdsRewardedComplete arg)
            {
                Awards.Add(arg.Award);
            }
        }

        /// <summary>
        /// Each test calls it only after Play.Launch, so it catches only events of that launch.
        /// </summary>
        private static Listener Listen()
        {
            var listener = new Listener();
            Game.Events.AddListener(listener);
            return listener;
        }

        /// <summary>
        /// Looked up on every use, so after a relaunch it gives that launch's DataAds, not one held
        /// from before.
        /// </summary>
        private static DataAds Data
        {
            get { return Game.Get<DataAds>(); }
        }

        private static int Count(string[] log, string line)
        {
            return log.Count(l => l == line);
        }

        /// <summary>
        /// True while the consent window is part of the text Play.Screen renders.
        /// </summary>
        private static bool ConsentAsked
        {
            get { return Play.Screen.Contains("[WindowAdsConsent]"); }
        }

        /// <summary>
        /// The npa extra of the requests the network made for its next banner, interstitial and
        /// rewarded video (null where there is none).
        /// </summary>
        private static string[] Npa()
        {
            var network = Data.Networks[0];
            var requests = new[]
            {
                Play.Field<BannerView>(network, "_cachedBannerAd").Request,
                Play.Field<InterstitialAd>(network, "_interstitialAd").Request,
                RewardBasedVideoAd.Instance.Request
            };
            // A personalised request has no npa key and maps to null, while a declined one carries
            // "1", so the three entries are compared as a whole.
            return requests.Select(r => r.Extras.TryGetValue("npa", out var npa) ? npa : null).ToArray();
        }

        [Theory]
        [InlineData("Accept", AdsConsent.Consent, null)]
        [InlineData("Decline", AdsConsent.Ban, "1")]
        public void InTheEuTheConsentWindowAsksFirstAndItsAnswerStartsAds(string button, AdsConsent stored, string npa)
        {
            // With the German culture, the launch stops at the consent window and shows no banner
            // until there is an answer.
            var launch = Play.Log(() => Play.Launch(culture: "de-DE"));

            Assert.True(ConsentAsked, Play.Screen);
            Assert.Equal(0, Count(launch, Banner));

            // Either answer closes the window and is stored in DataSessionAds. It lets exactly one
            // banner through, and the answer decides npa on all three request kinds.
            var log = Play.Log(() => Play.Tap(button));

            Assert.False(ConsentAsked, Play.Screen);
            Assert.Equal(stored, Game.Get<DataSessionAds>().Consent);
            Assert.Equal(1, Count(log, Banner));
            Assert.Equal(new[] { npa, npa, npa }, Npa());
        }

        [Fact]
        public void OutsideTheEuAdsStartUnaskedAndPersonalised()
        {
            // The default culture needs no consent: the banner shows during the launch itself and
            // no request carries npa.
            var launch = Play.Log(() => Play.Launch());

            Assert.False(ConsentAsked, Play.Screen);
            Assert.Equal(1, Count(launch, Banner));
            Assert.Equal(new string[] { null, null, null }, Npa());
        }

        [Theory]
        [InlineData("Accept", null)]
        [InlineData("Decline", "1")]
        public void AStoredAnswerIsNotAskedAgainAndStillDecidesNpa(string button, string npa)
        {
            Play.Launch(culture: "de-DE");
            Play.Tap(button);
            // Quitting saves the answer, so the relaunch with keepPrefs reads it back and skips
            // the window, yet still sets npa from it.
            Application.Quit();

            var launch = Play.Log(() => Play.Launch(keepPrefs: true, culture: "de-DE"));

            Assert.False(ConsentAsked, Play.Screen);
            Assert.Equal(1, Count(launch, Banner));
            Assert.Equal(new[] { npa, npa, npa }, Npa());
        }

        [Fact]
        public void DefaultBannerPositionIsTheConfiguredOne()
        {
            Play.Launch();
            // Set after launch, so the position comes from the value read when ShowBanner runs,
            // not from startup.
            Data.BannerPosition = BannerPosition.Top;

            var log = Play.Log(() =>
            {
                Game.Ads.ShowBanner();
                Engine.Run(1);
            });

            Assert.Equal(1, Count(log, "Ads stand-in: banner shown (Top)"));
            Assert.Equal(0, Count(log, Banner));
        }

        [Fact]
        public void AHiddenBannerDoesNotComeBackWithRepeatOn()
        {
            Play.Launch();
            Data.BannerRepeatEnabled = true;
            // With a repeat delay of 5, running 6 gives the banner shown at once plus one repeat,
            // hence 2 lines.
            Data.BannerRepeatDelay = 5;

            var repeated = Play.Log(() =>
            {
                Game.Ads.ShowBanner();
                Engine.Run(6);
            });
            var hidden = Play.Log(() =>
            {
                Game.Ads.HideBanner();
                // After HideBanner, 20 more units, four repeat delays, bring no banner back.
                Engine.Run(20);
            });

            Assert.Equal(2, Count(repeated, Banner));
            Assert.Equal(0, Count(hidden, Banner));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DisableStopsBannersAndInterstitialsButNotRewardedVideos(bool bannerOnStart)
        {
            // Covers a banner already shown before the disable, and, in the EU with
            // ShowBannerOnStart off and consent accepted, none shown yet.
            if (bannerOnStart)
            {
                Play.Launch();
            }
            else
            {
                Play.Launch(culture: "de-DE");
                Data.ShowBannerOnStart = false;
                Play.Tap("Accept");
            }
            Game.Events.Send(new EventAdsDisable());

            var log = Play.Log(() =>
            {
                Game.Ads.ShowBanner();
                Game.Ads.ShowInterstitial();
                Game.Ads.ShowRewarded(null);
                Engine.Run(2);
            });

            Assert.Equal(0, Count(log, Banner));
            Assert.Equal(0, Count(log, Interstitial));
            // The rewarded video still plays once, and the disable must not have logged anything
            // through Debug.LogError, which fills Engine.Errors.
            Assert.Equal(1, Count(log, Rewarded));
            Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        }

        [Theory]
        [InlineData(EventAdsFullscreen.Type.Interstitial, Interstitial)]
        [InlineData(EventAdsFullscreen.Type.Rewarded, Rewarded)]
        public void AFullscreenAdIsShownOnceBetweenFullscreenEvents(EventAdsFullscreen.Type type, string line)
        {
            Play.Launch();
            var listener = Listen();

            var log = Play.Log(() =>
            {
                if (type == EventAdsFullscreen.Type.Interstitial)
                {
                    Game.Ads.ShowInterstitial();
                }
                else
                {
                    Game.Ads.ShowRewarded(null);
                }
                // Checked before Engine.Run: the Show call itself sends Shown true, while the
                // closing false comes only once the engine runs.
                Assert.Equal(new[] { true }, listener.Fullscreen.Select(e => e.Shown));
                Engine.Run(1);
            });

            Assert.Equal(1, Count(log, line));
            Assert.Equal(new[] { true, false }, listener.Fullscreen.Select(e => e.Shown));
            Assert.All(listener.Fullscreen, e => Assert.Equal(type, e.AdType));
        }

        [Fact]
        public void AnInterstitialWithinTheDelayBetweenShowsIsRefused()
        {
            Play.Launch();
            Game.Ads.ShowInterstitial();
            Engine.Run(1);
            // Measured from the first call, the refused call comes at delay-1 (1 + delay-2) and
            // the accepted one at delay+2 (delay + 2).
            var delay = Data.InterstitialDelayBetweenShows;

            var within = Play.Log(() =>
            {
                Engine.Run(delay - 2);
                Game.Ads.ShowInterstitial();
                Engine.Run(1);
            });
            var after = Play.Log(() =>
            {
                Engine.Run(2);
                Game.Ads.ShowInterstitial();
                Engine.Run(1);
            });

            Assert.Equal(0, Count(within, Interstitial));
            Assert.Equal(1, Count(after, Interstitial));
        }

        [Fact]
        public void AnInterstitialWithNoNetworkReadyIsGivenUpAfterTheTimeout()
        {
            Play.Launch();
            var listener = Listen();
            // No network to poll stands for none ready; it comes back after the 10 s timeout.
            var networks = Data.Networks;
            // With an empty list no network can report ready, so the pending interstitial can only
            // end by timing out.
            Data.Networks = new AdsNetwork[0];

            var late = Play.Log(() =>
            {
                Game.Ads.ShowInterstitial();
                Engine.Run(11);
                // The networks return after 11 units, past the 10 s timeout, so the dropped
                // request shows nothing even though one is ready again.
                Data.Networks = networks;
                Engine.Run(1);
            });
            var later = Play.Log(() =>
            {
                Game.Ads.ShowInterstitial();
                Engine.Run(1);
            });

            Assert.Equal(0, Count(late, Interstitial));
            Assert.Equal(1, Count(later, Interstitial));
            // One open and one close: the timeout closes the fullscreen state, and the later shown
            // interstitial sends no pair of its own while the listener records.
            Assert.Equal(new[] { true, false }, listener.Fullscreen.Select(e => e.Shown));
        }

        [Fact]
        public void ARewardedVideoCallsBackOnceWithTheAwardAfterItIsWatched()
        {
            Play.Launch();
            Data.RewardedAward = 3;
            var listener = Listen();
            var calls = new List<(bool, int)>();
            // Handlers of a request that timed out, or that came while a video was shown, are not kept.
            var networks = Data.Networks;
            Data.Networks = new AdsNetwork[0];
            // This handler would record -1; its request times out with no network, and the
            // assertion at the end shows it is never called.
            Game.Ads.ShowRewarded((success, award) => calls.Add((success, -1)));
            Engine.Run(Data.RewardedTimeout + 1);
            Data.Networks = networks;

            Game.Ads.ShowRewarded((success, award) => calls.Add((success, award)));
            // Made while the previous request is still pending, so its -2 handler is never called.
            Game.Ads.ShowRewarded((success, award) => calls.Add((success, -2)));
            // Nothing calls back synchronously; the video plays and completes only when the engine
            // runs.
            Assert.Empty(calls);
            Engine.Run(1);
            // A null handler still completes, so the award event fires a second time even with no
            // callback.
            Game.Ads.ShowRewarded(null);
            Engine.Run(1);

            // Only the first handler after the timeout is called, once, with success and the
            // configured award of 3; the listener saw 3 from both completed videos.
            Assert.Equal(new[] { (true, 3) }, calls);
            Assert.Equal(new[] { 3, 3 }, listener.Awards);
        }
    }
}
