/*
 * Game event carrying a country code string.
 */
namespace GameFramework.Events
{
    public struct GameEventCountryDetected : IGameEvent
    {
        public string CountryCode;
    }
}
