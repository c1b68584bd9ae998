using System.Globalization;
using GameFramework.Events;

namespace GameFramework.Processing
{
    /// <summary>
    /// Sends the device's two-letter region code, taken from the current culture.
    /// </summary>
    public class ProcessingCountry : IAwake, IGlobal
    {
        public void OnAwake()
        {
            // The region is cached; clearing it makes a culture set at run time count.
            CultureInfo.CurrentCulture.ClearCachedData();

            // The invariant culture gives "IV" and a neutral one "": neither is a country of the EU.
            var code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            Game.Events.Send(new GameEventCountryDetected { CountryCode = code });
        }
    }
}
