// Stand-in for the verification service's client library (see README.md). The service can't be
// reached, so every answer is computed from the number asked for and its row in registry.csv, which
// ships beside the program. Sign-in and billing are not rebuilt: no key is checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace NIP24
{
    public class NIP24Client
    {
        const string Registry = "registry.csv";
        const string Source = "Rejestr zastępczy (" + Registry + ")";

        static readonly Lazy<Dictionary<string, string[]>> rows =
            new Lazy<Dictionary<string, string[]>>(Load);

        // The program makes a new client for each check, so the counts belong to the process.
        static int firmStatusCount, vatStatusCount, viesStatusCount;

        public string Application { get; set; }

        public string LastError { get; private set; }

        public NIP24Client(string id, string key)
        {
            LastError = "";
        }

        public bool IsActive(string nip)
        {
            Interlocked.Increment(ref firmStatusCount);
            if (!IsValidNIP(nip)) {
                return false;
            }
            string[] row = Find(nip);
            if (row == null) {
                LastError = "Brak firmy o numerze NIP " + nip + ".";
                return false;
            }
            return row[1].Equals("1");
        }

        /// <summary>
        /// The direct flag is ignored and every answer is read from registry.csv, whereas the real
        /// client asks the service for the status.
        /// </summary>
        public VATStatus GetVATStatus(string nip, bool direct)
        {
            Interlocked.Increment(ref vatStatusCount);
            if (!IsValidNIP(nip)) {
                return null;
            }
            string[] row = Find(nip);
            int status = (row == null) ? 0 : int.Parse(row[2]);
            string[] results = {
                "Podmiot nie jest zarejestrowany jako podatnik VAT", "Czynny podatnik VAT",
                "Podatnik VAT zwolniony"
            };
            return new VATStatus {
                Status = status,
                Result = results[status],
                UID = Guid.NewGuid().ToString(),
                Source = Source,
                Date = DateTime.Now
            };
        }

        public VIESData GetVIESData(string euvat)
        {
            Interlocked.Increment(ref viesStatusCount);
            if (!EUVAT.IsValid(euvat)) {
                LastError = "Numer VAT UE " + euvat + " jest nieprawidłowy.";
                return null;
            }
            LastError = "";
            string number = NIP.Normalize(euvat);
            string[] row = Find(number.StartsWith("PL") ? number.Substring(2) : number);
            return new VIESData {
                Valid = row != null && row[3].Equals("1"),
                ID = euvat,
                UID = Guid.NewGuid().ToString(),
                Source = Source,
                Date = DateTime.Now
            };
        }

        /// <summary>
        /// The plan name and the three permissions are fixed, and the counts only cover calls made
        /// in this process, whereas the real client reads the account's plan and usage from the
        /// service.
        /// </summary>
        public AccountStatus GetAccountStatus()
        {
            LastError = "";
            int firm = firmStatusCount, vat = vatStatusCount, vies = viesStatusCount;
            return new AccountStatus {
                BillingPlanName = "Plan zastępczy (stand-in)",
                FuncIsActive = true,
                FuncGetVATStatus = true,
                FuncGetVIESData = true,
                FirmStatusCount = firm,
                VATStatusCount = vat,
                VIESStatusCount = vies,
                TotalCount = firm + vat + vies
            };
        }

        /// <summary>
        /// Sets LastError: the reason for an invalid number, else empty.
        /// </summary>
        bool IsValidNIP(string nip)
        {
            LastError = NIP.IsValid(nip) ? "" : "Numer NIP " + nip + " jest nieprawidłowy.";
            return LastError.Length == 0;
        }

        /// <summary>
        /// The registry's row of the number, or null.
        /// </summary>
        static string[] Find(string number)
        {
            string[] row;
            rows.Value.TryGetValue(NIP.Normalize(number), out row);
            return row;
        }

        static Dictionary<string, string[]> Load()
        {
            var result = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Registry));
            for (int i = 1; i < lines.Length; i++) {
                string[] row = lines[i].Split(',');
                if (row.Length == 4) {
                    result[NIP.Normalize(row[0])] = row;
                }
            }
            return result;
        }
    }
}
