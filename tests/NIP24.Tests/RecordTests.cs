/*
 * Writes records through Record.Write into memory and compares the decoded CSV line.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace NIP24.Tests
{
    public class RecordTests
    {
        internal static string Line(Record record)
        {
            MemoryStream stream = new MemoryStream();
            record.Write(stream);
            // Decoded with the default encoding that code page 0 selects.
            return Encoding.GetEncoding(0).GetString(stream.ToArray());
        }

        [Fact]
        public void Write_UncheckedRecord_DoublesQuotesInTheName()
        {
            Record record = new Record {
                Index = 4, Type = RecordType.PURCHASE, NIP = "3334445554", Name = "Firma \"Gamma\"", Invoice = null
            };

            // An unchecked record writes only its five fields. The null invoice becomes an empty
            // quoted field, and each quote in the name is doubled.
            Assert.Equal("\"4\",\"" + Properties.Resources.RecordTypePurchase + "\",\"3334445554\",\"Firma \"\"Gamma\"\"\",\"\"\r\n",
                Line(record));
        }

        [Fact]
        public void Write_UnknownRecordType_Throws()
        {
            Record record = new Record { Index = 1, Type = (RecordType)7, NIP = "1112223332", Name = "A", Invoice = "B" };

            Assert.Throws<ArgumentException>(() => Line(record));
        }
    }
}
