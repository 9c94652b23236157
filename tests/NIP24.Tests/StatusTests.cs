/*
 * Builds the firm, VAT and VIES results from answers and from error text, and checks their Status
 * text, Code and Date. Code is 1 for a positive answer, 0 for a negative one and -1 for an error.
 */
using System;
using Xunit;
using NIP24.Properties;

namespace NIP24.Tests
{
    public class StatusTests
    {
        /// <summary>
        /// This value has a time of day, so the Date checks show that only the year, month and day
        /// are kept.
        /// </summary>
        static readonly DateTime checkedOn = new DateTime(2026, 3, 4, 10, 20, 30);

        [Fact]
        public void Firm_ResultNegativeResultAndError()
        {
            Assert.Equal(Resources.FirmActive, new Firm(true).Status);
            Assert.Equal(1, new Firm(true).Code);
            Assert.Equal(Resources.FirmNotActive, new Firm(false).Status);
            Assert.Equal(0, new Firm(false).Code);
            Assert.Equal("Przekroczono czas", new Firm("Przekroczono czas").Status);
            Assert.Equal(-1, new Firm("Przekroczono czas").Code);
            // A null error means no check was made, not an error.
            Assert.Equal(Resources.NotChecked, new Firm((string)null).Status);
        }

        [Fact]
        public void VAT_ResultAndError()
        {
            // VAT takes its text from Result and its Code straight from the service's Status
            // number, here 2.
            VAT vat = new VAT(new VATStatus { Result = "Zwolniony", Status = 2, UID = "u1", Source = "s", Date = checkedOn });
            Assert.Equal("Zwolniony", vat.Status);
            Assert.Equal("Zwolniony", vat.ToString());
            Assert.Equal(2, vat.Code);
            Assert.Equal("2026-03-04", vat.Date);
            Assert.Equal("u1", vat.UID);

            VAT error = new VAT("Brak odpowiedzi");
            Assert.Equal("Brak odpowiedzi", error.Status);
            Assert.Equal(-1, error.Code);
            // An error result carries no service answer, so reading UID throws.
            Assert.Throws<NullReferenceException>(() => error.UID);
            Assert.Equal(Resources.NotChecked, new VAT((string)null).Status);
            // A status without a Date cannot be turned into a result: the constructor throws.
            Assert.Throws<InvalidOperationException>(() => new VAT(new VATStatus { Status = 1 }));
        }

        [Fact]
        public void VIES_ResultNegativeResultAndError()
        {
            VIES valid = new VIES(new VIESData { Valid = true, ID = "DE123456789", Date = checkedOn });
            Assert.Equal(Resources.VIESValid, valid.Status);
            Assert.Equal(1, valid.Code);
            Assert.Equal("DE123456789", valid.ID);
            Assert.Equal("2026-03-04", valid.Date);

            VIES invalid = new VIES(new VIESData { Valid = false, Date = checkedOn });
            Assert.Equal(Resources.VIESNotValid, invalid.Status);
            Assert.Equal(0, invalid.Code);

            VIES error = new VIES("Brak odpowiedzi");
            Assert.Equal("Brak odpowiedzi", error.Status);
            Assert.Equal(-1, error.Code);
        }
    }
}
