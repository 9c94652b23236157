// Stand-in for the verification service's client library (see README.md): the EU VAT number check.
using System;
using System.Text.RegularExpressions;

namespace NIP24
{
    /// <summary>
    /// EU VAT number: a member state's VAT prefix followed by the national number.
    /// </summary>
    public class EUVAT
    {
        static readonly string[] prefixes = {
            "AT", "BE", "BG", "CY", "CZ", "DE", "DK", "EE", "EL", "ES", "FI", "FR", "HR", "HU",
            "IE", "IT", "LT", "LU", "LV", "MT", "NL", "PL", "PT", "RO", "SE", "SI", "SK"
        };

        public static bool IsValid(string euvat)
        {
            euvat = NIP.Normalize(euvat);
            if (euvat == null || !Regex.IsMatch(euvat, "^[A-Z]{2}[A-Z0-9]{2,12}$")) {
                return false;
            }
            string country = euvat.Substring(0, 2);
            if (Array.IndexOf(prefixes, country) < 0) {
                return false;
            }
            return !country.Equals("PL") || NIP.IsValid(euvat.Substring(2));
        }
    }
}
