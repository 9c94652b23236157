/*
 * Wraps the outcome of one VAT status check for the record's property grid and CSV export, built
 * either from a VATStatus result or from an error message. Without a result, Status falls back to
 * the error text or a not-checked label, and Code falls back to -1.
 */
using System;

namespace NIP24
{
    public class VAT
    {
        private DateTime date;
        private VATStatus vat;
        private string err;
        
        [System.ComponentModel.DisplayName(@"Status")]
        public string Status
        {
            get
            {
                if (vat == null) {
                    return (err != null) ? err : Properties.Resources.NotChecked;
                }
                return vat.Result;
            }
        }

        [System.ComponentModel.DisplayName(@"Kod")]
        public int Code
        {
            get { return (vat == null) ? -1 : vat.Status; }
        }

        [System.ComponentModel.DisplayName(@"Identyfikator sprawdzenia")]
        public string UID
        {
            get { return vat.UID; }
        }

        [System.ComponentModel.DisplayName(@"Data sprawdzenia")]
        public string Date
        {
            get { return date.ToString(Helper.DateTimeFormat); }
        }

        [System.ComponentModel.DisplayName(@"Źródło danych")]
        public string Source
        {
            get { return vat.Source; }
        }

        public VAT(VATStatus vat)
        {
            // Nullable Value throws InvalidOperationException if the result has no date; the error
            // constructor below stamps the current time instead.
            this.date = vat.Date.Value;
            this.vat = vat;
        }

        public VAT(string err)
        {
            this.date = DateTime.Now;
            this.err = err;
        }

        public override string ToString()
        {
            return Status;
        }
    }
}
