using System.Collections.Generic;

namespace NIP24
{
    /// <summary>
    /// Reads a ledger file into records; null means the file is not of this reader's kind.
    /// </summary>
    public interface IReader
    {
        List<Record> Read(string filename);
    }
}
