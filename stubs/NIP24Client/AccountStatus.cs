// Stand-in for the verification service's client library (see README.md): the account's status.
namespace NIP24
{
    /// <summary>
    /// Only plain settable properties for the account's plan, prices, limits, enabled functions and
    /// request counts; nothing here fills or checks them.
    /// </summary>
    public class AccountStatus
    {
        public string BillingPlanName { get; set; }
        public decimal SubscriptionPrice { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal ItemPriceStatus { get; set; }
        public decimal ItemPriceInvoice { get; set; }
        public decimal ItemPriceAll { get; set; }
        public int Limit { get; set; }
        public int RequestDelay { get; set; }
        public int DomainLimit { get; set; }
        public bool OverPlanAllowed { get; set; }
        public bool TerytCodes { get; set; }
        public bool ExcelAddIn { get; set; }
        public bool Stats { get; set; }
        public bool NIPMonitor { get; set; }
        public bool SearchByNIP { get; set; }
        public bool SearchByREGON { get; set; }
        public bool SearchByKRS { get; set; }
        public bool FuncIsActive { get; set; }
        public bool FuncGetInvoiceData { get; set; }
        public bool FuncGetAllData { get; set; }
        public bool FuncGetVIESData { get; set; }
        public bool FuncGetVATStatus { get; set; }
        public int InvoiceDataCount { get; set; }
        public int AllDataCount { get; set; }
        public int FirmStatusCount { get; set; }
        public int VATStatusCount { get; set; }
        public int VIESStatusCount { get; set; }
        public int TotalCount { get; set; }
    }
}
