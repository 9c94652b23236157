// Stand-in for the verification service's client library (see README.md): a VAT status answer.
using System;

namespace NIP24
{
    public class VATStatus
    {
        public string Result { get; set; }
        public int Status { get; set; }
        public string UID { get; set; }
        public string Source { get; set; }
        public DateTime? Date { get; set; }
    }
}
