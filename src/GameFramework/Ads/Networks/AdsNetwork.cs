/*
 * Base asset for ad networks. Init stores the module callback target, and GameModuleAds polls the
 * three readiness flags, which subclasses set as ads load.
 */
using UnityEngine;

namespace GameFramework.Ads.Networks
{
    /// <summary>
    /// Сущность сети.
    /// </summary>
    public abstract class AdsNetwork : ScriptableObject
    {
        /// <summary>
        /// Null until Init; subclasses report closes through it.
        /// </summary>
        protected IAdNetworkEvents _events = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        protected AdsNetwork()
        {
        }

        /// <summary>
        /// Инициализация сети.
        /// </summary>
        /// <param name="events">Событийная система.</param>
        public virtual void Init(IAdNetworkEvents events, bool hasConsent)
        {
            _events = events;
        }

        public virtual bool IsReadyInterstitial { get; protected set; }
        public virtual bool IsReadyBanner { get; protected set; }
        public virtual bool IsReadyRewarded { get; protected set; }
    }
}
