// Stand-in for the verification service's client library (see README.md): a VIES answer.
using System;

namespace NIP24
{
    public class VIESData
    {
        public bool Valid { get; set; }
        public string ID { get; set; }
        public string UID { get; set; }
        public string Source { get; set; }
        public DateTime? Date { get; set; }
    }
}
