using System;
using System.Collections.Generic;

namespace GameFramework.Ads.Common
{
    /// <summary>
    /// The countries where the GDPR applies: the EU member states and the rest of the EEA
    /// (Iceland, Liechtenstein, Norway).
    /// </summary>
    public static class GDRP
    {
        private static readonly HashSet<string> _countries = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE",
            "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE",
            "IS", "LI", "NO"
        };

        /// <summary>
        /// Takes a two-letter ISO region code, in any case.
        /// </summary>
        public static bool IsEuroZone(string code)
        {
            return !string.IsNullOrEmpty(code) && _countries.Contains(code);
        }
    }
}
