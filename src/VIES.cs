/*
 * Presents one VIES check for the property grid and CSV export, built from either a VIESData
 * result or an error message. The validity flag is reduced to a localized label and a numeric
 * code. The date is formatted the same way as for the VAT check.
 */
using System;

namespace NIP24
{
    public class VIES
    {
        private DateTime date;
        private VIESData vies;
        private string err;

        [System.ComponentModel.DisplayName(@"Status")]
        public string Status
        {
            get
            {
                if (vies == null) {
                    // An object built from a null error message reads as not checked.
                    return (err != null) ? err : Properties.Resources.NotChecked;
                }
                if (!vies.Valid) {
                    return Properties.Resources.VIESNotValid;
                }
                return Properties.Resources.VIESValid;
            }
        }

        [System.ComponentModel.DisplayName(@"Kod")]
        public int Code
        {
            // Code mirrors Status: -1 without a result (error or not checked), 0 when VIES reports
            // the number as not valid, and 1 when it is valid.
            get
            {
                if (vies == null) {
                    return -1;
                }
                if (!vies.Valid) {
                    return 0;
                }
                return 1;
            }
        }

        [System.ComponentModel.DisplayName(@"Identyfikator VIES")]
        public string ID
        {
            get { return vies.ID; }
        }

        [System.ComponentModel.DisplayName(@"Identyfikator sprawdzenia")]
        public string UID
        {
            get { return vies.UID; }
        }

        [System.ComponentModel.DisplayName(@"Data sprawdzenia")]
        public string Date
        {
            get { return date.ToString(Helper.DateTimeFormat); }
        }

        [System.ComponentModel.DisplayName(@"Źródło danych")]
        public string Source
        {
            get { return vies.Source; }
        }

        public VIES(VIESData vies)
        {
            // Takes the check time from the result; Date.Value throws InvalidOperationException
            // when the result carries no date.
            this.date = vies.Date.Value;
            this.vies = vies;
        }

        public VIES(string err)
        {
            // An error is stamped with the local time at which this object was built.
            this.date = DateTime.Now;
            this.err = err;
        }

        public override string ToString()
        {
            return Status;
        }
    }
}
