namespace NIP24
{
    /// <summary>
    /// The ledger part a record comes from.
    /// </summary>
    public enum RecordType
    {
        SALE,
        PURCHASE
    }
}
