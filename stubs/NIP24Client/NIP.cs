// Stand-in for the verification service's client library (see README.md): the NIP check.
namespace NIP24
{
    /// <summary>
    /// Polish tax identification number (NIP).
    /// </summary>
    public class NIP
    {
        static readonly int[] weights = { 6, 5, 7, 2, 3, 4, 5, 6, 7 };

        /// <summary>
        /// Ten digits, dashes and spaces dropped, whose first nine weighted sum mod 11 to the tenth.
        /// </summary>
        public static bool IsValid(string nip)
        {
            nip = Normalize(nip);
            if (nip == null || nip.Length != 10) {
                return false;
            }
            int sum = 0;
            for (int i = 0; i < 10; i++) {
                if (nip[i] < '0' || nip[i] > '9') {
                    return false;
                }
                if (i < 9) {
                    sum += (nip[i] - '0') * weights[i];
                }
            }
            return sum % 11 == nip[9] - '0';
        }

        /// <summary>
        /// Drops dashes and spaces and upper-cases the rest; null stays null.
        /// </summary>
        internal static string Normalize(string number)
        {
            return number?.Replace("-", "").Replace(" ", "").ToUpperInvariant();
        }
    }
}
