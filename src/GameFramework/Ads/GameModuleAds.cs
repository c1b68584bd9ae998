/*
 * Drives banner, interstitial and rewarded ads across the networks listed in DataAds. Init runs
 * once, from the constructor, SetConsent, OnAwake or the country-detected event. It initialises
 * each network with this module as its callback target, marks the three formats Ready and starts
 * coroutines on one global handle. Each show request starts a coroutine that polls the networks
 * every 0.5 s for the first ready one and shows it. It then waits for the network's close callback
 * before the format returns to Ready. OnAwake and the country event decide between showing the
 * consent window and initialising directly.
 */
using System;
using System.Collections;
using GameFramework.Ads.Common;
using GameFramework.Common;
using GameFramework.Events;
using GameFramework.Processing;
using UnityEngine;

namespace GameFramework.Ads
{
    /// <summary>
    /// Модуль работы с рекламой.
    /// </summary>
    public class GameModuleAds : IGameAds, Networks.IAdNetworkEvents, IGlobal, IAwake, IGameEventListener<GameEventCountryDetected>, IGameEventListener<EventAdsDisable>
    {
        /// <summary>
        /// Read from the core in the constructor. Its Networks list is always scanned in order, so
        /// when several networks are ready the earliest one is used.
        /// </summary>
        private DataAds _data;

        /// <summary>
        /// Per-format state. Until Init runs these keep the enum default Disable, so show requests
        /// are ignored. Waiting and Shown mark a running coroutine, and Closed comes from network
        /// callbacks.
        /// </summary>
        private AdState _interstitail;
        private AdState _banner;
        /// <summary>
        /// Position given to the latest BannerProcess; RequestBanner compares it to decide whether
        /// a shown banner must be replaced.
        /// </summary>
        private Networks.BannerPosition _bannerPosition;
        private AdState _rewarded;
        /// <summary>
        /// Global coroutine host on which every ad coroutine in this module runs.
        /// </summary>
        private HandleCoroutine _handle;
        /// <summary>
        /// Latest banner coroutine, kept so HideBanner can stop it.
        /// </summary>
        private Coroutine _bannerProcess;

        private DataSessionAds _session;
        /// <summary>
        /// Combination of ModuleState bits; starts empty.
        /// </summary>
        private ModuleState _state;
        /// <summary>
        /// Country code from GameEventCountryDetected; null until that event arrives.
        /// </summary>
        private string _country;

        /// <summary>
        /// Created in Init, so it is null before; Send and CalculateListeners guard with ?. for
        /// that reason.
        /// </summary>
        private GameEvents _events;

        [Flags]
        private enum ModuleState
        {
            /// <summary>
            /// Each flag is a distinct bit so they combine, e.g. Initialized | Detected =
            /// 0b_0000_0101.
            /// </summary>
            Initialized = 0b_0000_0001,
            Activated =   0b_0000_0010,
            Detected =    0b_0000_0100
        }

        private enum AdState
        {
            Disable,
            Ready,
            Waiting,
            Shown,
            Closed
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public GameModuleAds()
        {
            // Reuses an existing session object or adds one, so the stored consent answer is
            // shared.
            _session = Game.Get<DataSessionAds>();
            if (_session == null)
            {
                _session = Game.Core.Add<DataSessionAds>();
            }

            Debug.Log("Game Module Ads Created");
            _handle = HandleCoroutine.CreateGlobal("Ads");
            _data = Game.Core.Get<DataAds>();

            // Initialises at once unless consent is required and still unanswered. For example,
            // RequestConsent true with a stored Consent or Ban initialises now. RequestConsent
            // true with Request waits for OnAwake and SetConsent.
            if (!_data.RequestConsent || _session.Consent != AdsConsent.Request)
            {
                Init();
            }
        }

        private bool HasState(ModuleState possibleState)
        {
            // True only when every bit of the argument is set: with _state 0b011, Detected (0b100)
            // gives 0b000 and returns false.
            return (_state & possibleState) == possibleState;
        }

        private void Set(ModuleState state, bool value)
        {
            if (value)
            {
                _state = _state | state;
            }
            else
            {
                // Clears only the given bits and keeps the others.
                _state = _state & ~state;
            }
        }

        private void Init()
        {
            // Guard so the several entry points initialise networks only once.
            if (HasState(ModuleState.Initialized)) return;
            Debug.Log("Game Module Ads Initialize");

            _events = new GameEvents();

            // Создание сетей
            foreach (var e in _data.Networks)
            {
                Debug.Log(e.GetType().Name);

                // Each network is wrapped on its own so one throwing Init does not stop the
                // others. The failed network stays in the list and is still polled later.
                try
                {
                    if (e is IGameEventListener)
                    {
                        // Networks that listen to game events receive whatever is passed to Send.
                        _events.AddListener(e);
                    }

                    // hasConsent is false only for Ban; Request, reached when consent is not
                    // required, counts as consent.
                    e.Init(this, _session.Consent != AdsConsent.Ban);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }

            // States become Ready only after all networks were initialised.
            _interstitail = AdState.Ready;
            _rewarded = AdState.Ready;
            _banner = AdState.Ready;

            // Просмотры по таймеру
            if (_data.InterstitialRepeatEnabled || _data.ShowInterstitialOnStart)
            {
                // One coroutine serves both options. It waits the start delay, requests once, and
                // repeats only while InterstitialRepeatEnabled.
                _handle.StartCoroutine(InterstitialRepeatProcess());
            }

            // Показ баннера
            if (_data.ShowBannerOnStart)
            {
                ShowBanner();
            }

            // Sends EventAdsRewardedReady once a rewarded network reports ready.
            _handle.StartCoroutine(RewardedReadyProcess());

            Set(ModuleState.Initialized, true);
        }


        public void SetConsent(bool hasConsent)
        {
            Debug.Log("Set GPRP Consent ads: " + hasConsent);

            // Storing any answer other than Request lets the next constructor call Init without
            // asking again.
            _session.Consent = hasConsent ? AdsConsent.Consent : AdsConsent.Ban;

            Init();
        }

        /// <summary>
        /// Получить ссылку на GameObject.
        /// </summary>
        public GameObject GetHandle() { return _handle.gameObject; }

        #region Events
        /// <summary>
        /// Forwards to listener networks; does nothing before Init.
        /// </summary>
        public void Send(IGameEvent @event, Type type)
        {
            _events?.Send(@event, type);
        }

        public int CalculateListeners(object obj)
        {
            // Reports 0 before Init.
            return _events?.CalculateListeners(obj) ?? 0;
        }
        #endregion

        #region IAwake
        public void OnAwake()
        {
            // The rest runs on the first awake only.
            if (HasState(ModuleState.Activated)) return;
            Set(ModuleState.Activated, true);

            // An already initialised module needs no consent decision.
            if (HasState(ModuleState.Initialized)) return;
            // If the country is not known yet, ProcessingCountry is added when absent and the
            // decision moves to GameEventCountryDetected. Outside the euro zone the module
            // initialises without asking. Otherwise it falls through to the consent window.
            if (_data.OnlyEuroCountry)
            {
                if (!HasState(ModuleState.Detected))
                {
                    var country = Game.Get<ProcessingCountry>();
                    if (country == null)
                    {
                        Game.Core.Add<ProcessingCountry>();
                    }

                    return;
                }

                if (!GDRP.IsEuroZone(_country))
                {
                    Init();
                    return;
                }
            }

            // Reached when OnlyEuroCountry is off or the country is in the euro zone.
            Game.UI.Show<WindowAdsConsent>();
        }
        #endregion

        #region IGameEventListener<GameEventCountryDetected>
        public void OnGameEvent(GameEventCountryDetected arg)
        {
            // Stored even when already initialised, so a later OnAwake can use the country.
            Set(ModuleState.Detected, true);
            _country = arg.CountryCode;

            // Acts only if OnAwake already ran and deferred the decision; otherwise OnAwake
            // handles it with the stored country.
            if (HasState(ModuleState.Initialized)) return;
            if (!HasState(ModuleState.Activated)) return;

            if (_data.OnlyEuroCountry)
            {
                if (GDRP.IsEuroZone(_country))
                {
                    Game.UI.Show<WindowAdsConsent>();
                }
                else
                {
                    Init();
                }
            }
        }
        #endregion

        #region IGameEventListener<EventAdsDisable>
        public void OnGameEvent(EventAdsDisable arg)
        {
            // The rewarded state is left as it is here.
            _session.Disabled = true;
            _interstitail = AdState.Disable;
            // HideBanner sets the banner to Closed, so Disable has to be assigned after it.
            HideBanner();
            _banner = AdState.Disable;
        }
        #endregion

        #region IAdsNetworkEvents
        public void OnBannerShown()
        {
        }

        public void OnBannerHidden()
        {
        }
        #endregion

        #region IGameAds
        /// <summary>
        /// Показать баннер.
        /// </summary>
        /// <param name="position">Позиция банера.</param>
        public void ShowBanner(Networks.BannerPosition position = Networks.BannerPosition.Default)
        {
            RequestBanner(position);
        }

        private void RequestBanner(Networks.BannerPosition position)
        {
            if (_banner == AdState.Disable) return;
            // Default is resolved to the position configured in DataAds.
            if (position == Networks.BannerPosition.Default) position = _data.BannerPosition;

            Debug.Log("#Ads: Request banner");
            // Shown holds only during the BannerRepeatDelay pause. With repeat disabled the state
            // returns to Ready right after showing, so a new request starts another process.
            if (_banner == AdState.Shown)
            {
                if (position != _bannerPosition)
                {
                    HideBanner();
                }
                else
                {
                    return;
                }
            }

            // Only the newest coroutine is remembered for HideBanner.
            _bannerProcess = _handle.StartCoroutine(BannerProcess(position));
        }

        /// <summary>
        /// Скрыть баннер.
        /// </summary>
        public void HideBanner()
        {
            Debug.Log("#Ads: Banner process STOP");
            // Stops the waiting or repeating loop, then every banner network hides its banner.
            if (_bannerProcess != null) _handle.StopCoroutine(_bannerProcess);
            _banner = AdState.Closed;

            foreach (var e in _data.Networks)
            {
                if (e is Networks.IAdBanner)
                {
                    (e as Networks.IAdBanner).HideBanner();
                }
            }
        }

        private IEnumerator BannerProcess(Networks.BannerPosition position)
        {
            Debug.Log("#Ads: Banner process START");

            _bannerPosition = position;
            _banner = AdState.Waiting;
            Networks.IAdBanner ad = null;
            var availableLog = true;

            // Поиск первой инстанции с готовым баннером
            do
            {
                // A non-ready banner network resets ad to null and break keeps the first ready
                // one. Non-banner networks leave ad untouched.
                foreach (var e in _data.Networks)
                {
                    if (e is Networks.IAdBanner)
                    {
                        ad = e as Networks.IAdBanner;
                        if (ad.IsReadyBanner)
                        {
                            break;
                        }

                        ad = null;
                    }
                }

                if (ad == null)
                {
                    // Only the first miss is logged.
                    if (availableLog)
                    {
                        Debug.Log("#Ads: Banner process ADS NOT AVAILABLE, waiting...");
                        availableLog = false;
                    }

                    // Banners have no timeout; polling continues every 0.5 s until a network is
                    // ready.
                    yield return new WaitForSeconds(0.5f);
                }
            } while (ad == null);

            // Ожидание окончания ожидания
            if (_banner == AdState.Disable) yield break;

            Debug.Log("#Ads: Banner process SHOW (" + ad.GetType().Name + ")");
            
            ad.ShowBanner(position);
            _banner = AdState.Shown;

            // Without repeat, the process ends right after one show.
            if (!_data.BannerRepeatEnabled)
            {
                _banner = AdState.Ready;
                Debug.Log("#Ads: Banner process SUCCESS");
                yield break;
            }

            // Пауза
            yield return new WaitForSeconds(_data.BannerRepeatDelay);

            // Starts a new process that polls and shows again. It updates _bannerProcess so
            // HideBanner stops the newest run.
            _banner = AdState.Ready;
            Debug.Log("#Ads: Banner process SUCCESS");
            _bannerProcess = _handle.StartCoroutine(BannerProcess(position));
        }

        /// <summary>
        /// Показать полноэкранный ролик.
        /// </summary>
        public void ShowInterstitial()
        {
            // Uses a 10-second search timeout.
            RequestInterstitial(10);
        }

        /// <summary>
        /// Событие закрытия полноэкранного ролика
        /// </summary>
        public void OnInterstitailClose()
        {
            // Disable takes priority; otherwise Closed ends the wait in InterstitialProcess.
            if (_interstitail == AdState.Disable) return;

            _interstitail = AdState.Closed;
        }

        /// <summary>
        /// Запросить просмотр полноэкранного ролика.
        /// </summary>
        public void RequestInterstitial(float timeout = 10)
        {
            Debug.Log("#Ads: Request Interstitial");
            // Only one interstitial flow can run; Waiting, Shown, Closed or Disable reject the
            // request.
            if (_interstitail != AdState.Ready)
            {
                Debug.Log("#Ads: Request Interstitial BREAK (not ready)");
                return;
            }

            _handle.StartCoroutine(InterstitialProcess(timeout));
        }

        private IEnumerator InterstitialProcess(float timeout)
        {
            Debug.Log("#Ads: Interstitial process START");

            _interstitail = AdState.Waiting;
            Networks.IAdInterstitial ad = null;
            var availableLog = true;

            // Deadline in unscaled time, so a zero time scale does not stall it. Example: start at
            // 100 with timeout 10 gives 110.1.
            var timeOut = Time.unscaledTime + timeout + 0.1f;

            // Поиск первой инстанции с готовым полноэкранным роликом
            do
            {
                foreach (var e in _data.Networks)
                {
                    if (e is Networks.IAdInterstitial)
                    {
                        ad = e as Networks.IAdInterstitial;
                        if (ad.IsReadyInterstitial)
                        {
                            break;
                        }

                        ad = null;
                    }
                }

                if (ad == null)
                {
                    if (availableLog)
                    {
                        Debug.Log("#Ads: Interstitial process ADS NOT AVAILABLE, waiting...");
                        availableLog = false;
                    }

                    yield return new WaitForSeconds(0.5f);
                }

                // Also checked after a successful find, so a network that becomes ready after
                // 110.1 in the example is not shown.
                if (Time.unscaledTime > timeOut)
                {
                    _interstitail = AdState.Ready;
                    Debug.Log("#Ads: Interstitial process BREAK");
                    yield break;
                }

            } while (ad == null);

            // Ожидание окончания ожидания
            if (_interstitail == AdState.Disable) yield break;

            Debug.Log("#Ads: Interstitial process SHOW (" + ad.GetType().Name + ")");

            // Запрос полноэкранного ролика и ожидание закрытия

            ad.ShowInterstitial();
            _interstitail = AdState.Shown;
            Game.Events.Send(new EventAdsFullscreen(true, EventAdsFullscreen.Type.Interstitial));
            // The fullscreen-end event and the delay follow only after the network reports the
            // close; once ads are disabled the end event alone is sent.
            while (_interstitail == AdState.Shown)
            {
                // Checks each frame until OnInterstitailClose sets Closed or EventAdsDisable sets
                // Disable.
                yield return null;
            }
            Game.Events.Send(new EventAdsFullscreen(false, EventAdsFullscreen.Type.Interstitial));
            if (_interstitail == AdState.Disable) yield break;

            Debug.Log("#Ads: Interstitial process WAIT DELAY");

            // Пауза между показами
            yield return new WaitForSeconds(_data.InterstitialDelayBetweenShows);
            // Ready returns only after the delay, which spaces out both manual and repeat
            // requests.
            _interstitail = AdState.Ready;
            Debug.Log("#Ads: Interstitial process SUCCESS");
        }

        private IEnumerator InterstitialRepeatProcess()
        {
            Debug.Log("#Ads: Start interstitial REPEAT process");
            yield return new WaitForSeconds(_data.InterstitialRepeatStartDelay);

            do
            {
                // Waits, checking each second, while another flow runs. A Disabled interstitial
                // keeps this waiting indefinitely.
                while (_interstitail != AdState.Ready)
                {
                    yield return new WaitForSeconds(1);
                }

                Debug.Log("#Ads: REPEAT interstitial request");
                // Uses the default 10-second timeout.
                RequestInterstitial();

                // The loop condition is read after this delay. With only ShowInterstitialOnStart,
                // a single request is made.
                yield return new WaitForSeconds(_data.InterstitailRepeatDelay);
            }
            while (_data.InterstitialRepeatEnabled);
        }


        /// <summary>
        /// Завершение просмотра видеоя.
        /// </summary>
        public void OnRewardedComplete()
        {
            // Handlers get success and RewardedAward before the global completion event is sent.
            _rewardedCallback(true, _data.RewardedAward);
            Debug.Log("#Ads: Rewarded complete");
            Game.Events.Send(new EventAdsRewardedComplete(_data.RewardedAward));
        }

        /// <summary>
        /// Прерывание просмотра видеоролика.
        /// </summary>
        public void OnRewardedCanceled()
        {
            _rewardedCallback(false, 0);
            Debug.Log("#Ads: Rewarded canceled");
        }

        /// <summary>
        /// Завершение просмотра видеоролика (complete или canceled).
        /// </summary>
        public void OnRewardedClose()
        {
            // Resets to a no-op so handlers never carry over to the next video. AdsNetworkAdmob
            // calls this after complete or cancel.
            _rewardedCallback = (success, award) => { };
            Debug.Log("#Ads: Rewarded closed");
            if (_rewarded == AdState.Disable) return;

            // Closed releases the wait loop in RewardedProcess.
            _rewarded = AdState.Closed;
        }

        /// <summary>
        /// Multicast delegate that starts as a no-op, so invoking it never needs a null check.
        /// </summary>
        private RewardedAdsCallback _rewardedCallback = (success, award) => { };
        /// <summary>
        /// Запросить просмотр видеоролика.
        /// </summary>
        /// <param name="callback">Обработчик.</param>
        public void ShowRewarded(RewardedAdsCallback callback)
        {
            Debug.Log("#Ads: Request Rewarded Video");

            if (_rewarded != AdState.Ready)
            {
                Debug.Log("#Ads: Request Rewarded Video BREAK (not ready)");
                return;
            }

            if (callback != null)
            {
                // Handlers are added only when a video can start now. They stay attached until
                // the next rewarded close, or are dropped when no video is found in time.
                _rewardedCallback += callback;
            }

            // The timeout comes from RewardedTimeout, e.g. 5 s.
            _handle.StartCoroutine(RewardedProcess(_data.RewardedTimeout));
        }

        public bool IsRewardedReady()
        {
            foreach (var e in _data.Networks)
            {
                if (e is Networks.IAdRewarded && e.IsReadyRewarded)
                {
                    return _rewarded == AdState.Ready;
                }
            }

            return false;
        }

        private IEnumerator RewardedProcess(float timeout)
        {
            Debug.Log("#Ads: Rewarded process START");
            _rewarded = AdState.Waiting;
            Networks.IAdRewarded ad = null;

            // Example: start at 20 with RewardedTimeout 5 gives a deadline of 25.1.
            var timeOut = Time.unscaledTime + timeout + 0.1f;
            var availableLog = true;

            // Поиск первой инстанции с готовым роликом
            do
            {
                foreach (var e in _data.Networks)
                {
                    if (e is Networks.IAdRewarded)
                    {
                        ad = e as Networks.IAdRewarded;
                        if (ad.IsReadyRewarded)
                        {
                            break;
                        }

                        ad = null;
                    }
                }

                if (ad == null)
                {
                    if (availableLog)
                    {
                        Debug.Log("#Ads: Rewarded process ADS NOT AVAILABLE, waiting...");
                        availableLog = false;
                    }

                    yield return new WaitForSeconds(0.5f);
                }

                if (Time.unscaledTime > timeOut)
                {
                    _rewarded = AdState.Ready;
                    // On timeout, the queued handlers are dropped without being called.
                    _rewardedCallback = (success, award) => { };
                    Debug.Log("#Ads: Rewarded process BREAK");
                    yield break;
                }

            } while (ad == null);

            Debug.Log("#Ads: Rewarded process SHOW (" + ad.GetType().Name + ")");

            // Запрос ролика и ожидание закрытия
            _rewarded = AdState.Shown;
            ad.ShowRewarded();
            Game.Events.Send(new EventAdsFullscreen(true, EventAdsFullscreen.Type.Rewarded));
            // Only Closed, set by OnRewardedClose, ends this wait.
            while (_rewarded != AdState.Closed)
            {
                yield return null;
            }

            _rewarded = AdState.Ready;
            Debug.Log("#Ads: Rewarded process SUCCESS");
            Game.Events.Send(new EventAdsFullscreen(false, EventAdsFullscreen.Type.Rewarded));

            // Restarts the readiness watcher so EventAdsRewardedReady is sent again for the next
            // video.
            _handle.StopCoroutine("RewardedReadyProcess");
            _handle.StartCoroutine(RewardedReadyProcess());

        }

        private IEnumerator RewardedReadyProcess()
        {
            while (true)
            {
                foreach (var e in _data.Networks)
                {
                    if (e is Networks.IAdRewarded && (e as Networks.IAdRewarded).IsReadyRewarded)
                    {
                        // Sent once, then the watcher ends until restarted.
                        Game.Events.Send(new EventAdsRewardedReady());
                        yield break;
                    }
                }

                yield return new WaitForSeconds(0.5f);
            }
        }
        #endregion
    }
}
