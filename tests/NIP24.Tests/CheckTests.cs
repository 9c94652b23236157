/*
 * Runs the activity, VAT and VIES checks for records through the client. The tests then look at
 * how each answer or error lands in the record, in its CSV line and in the account's request
 * count. The first test sets a key only inside the try and clears it again in the finally.
 */
using System;
using Xunit;
using NIP24.Properties;

namespace NIP24.Tests
{
    /// <summary>
    /// The only tests that change Settings.Default.
    /// </summary>
    public class CheckTests
    {
        /// <summary>
        /// Builds the results the way ProgressWindow.Worker_DoWork does.
        /// </summary>
        static void Check(NIP24Client client, Record record)
        {
            bool active = client.IsActive(record.NIP);
            // An inactive business and a failed call both give false, and an empty LastError tells
            // them apart. So 2223334443 gets Code 0, while 5820003336, whose call fails, gets Code
            // -1 with the error text.
            record.Firm = (active || string.IsNullOrEmpty(client.LastError)) ? new Firm(active) : new Firm(client.LastError);
            VATStatus vat = client.GetVATStatus(record.NIP, true);
            record.VAT = (vat != null) ? new VAT(vat) : new VAT(client.LastError);
            // VIES takes the number with its country prefix, so the bare NIP gets PL in front.
            VIESData vies = client.GetVIESData("PL" + record.NIP);
            record.VIES = (vies != null) ? new VIES(vies) : new VIES(client.LastError);
        }

        [Fact]
        public void Check_ResultsGoIntoTheRecordAndTheCsvLine()
        {
            Settings.Default.KeyId = "";
            Settings.Default.Key = "";
            // With an empty key id and key, no client is made.
            Assert.Null(Helper.GetClient());
            Settings.Default.KeyId = "id";
            Settings.Default.Key = "key";
            try {
                NIP24Client client = Helper.GetClient();
                Assert.NotNull(client);
                int total = new Account(client.GetAccountStatus()).TotalCount;
                Record record = new Record { Index = 1, Type = RecordType.SALE, NIP = "1112223332", Name = "Alfa", Invoice = "FV/1" };

                Check(client, record);

                string today = DateTime.Now.ToString("yyyy-MM-dd");
                Assert.Equal("\"1\",\"" + Resources.RecordTypeSale + "\",\"1112223332\",\"Alfa\",\"FV/1\"," +
                    "\"" + Resources.FirmActive + "\",\"1\",\"" + today + "\"," +
                    "\"" + record.VAT.Status + "\",\"1\",\"" + today + "\"," +
                    "\"" + Resources.VIESValid + "\",\"1\",\"" + today + "\"\r\n",
                    RecordTests.Line(record));
                // The three calls in Check add three to the account's count. Reading the account
                // status adds nothing itself, since the second read is compared with the first.
                Assert.Equal(total + 3, new Account(Helper.GetClient().GetAccountStatus()).TotalCount);
            } finally {
                Settings.Default.KeyId = "";
                Settings.Default.Key = "";
            }
        }

        [Fact]
        public void Check_InactiveAndUnknownBusinesses()
        {
            NIP24Client client = new NIP24Client("id", "key");
            Record inactive = new Record { NIP = "2223334443" };
            Record unknown = new Record { NIP = "5820003336" };

            Check(client, inactive);
            Check(client, unknown);

            Assert.Equal(0, inactive.Firm.Code);
            Assert.Equal(Resources.FirmNotActive, inactive.Firm.Status);
            Assert.Equal(-1, unknown.Firm.Code);
            Assert.Contains("5820003336", unknown.Firm.Status);
            Assert.Equal(0, unknown.VAT.Code);
            Assert.Equal(0, unknown.VIES.Code);
        }
    }
}
