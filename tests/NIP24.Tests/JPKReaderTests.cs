/*
 * Reads sample ledger files from the Data folder beside the test binaries. It compares each
 * record's index, type, NIP, name and invoice number, for two schema versions and for files that
 * are not readable ledgers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace NIP24.Tests
{
    public class JPKReaderTests
    {
        static List<Record> Read(string name)
        {
            IReader reader = new JPKReader();
            return reader.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name));
        }

        static void AssertRecord(Record record, int index, RecordType type, string nip, string name, string invoice)
        {
            Assert.Equal(index, record.Index);
            Assert.Equal(type, record.Type);
            Assert.Equal(nip, record.NIP);
            Assert.Equal(name, record.Name);
            Assert.Equal(invoice, record.Invoice);
        }

        [Fact]
        public void Read_2017Schema_PurchasesContinueTheSalesIndex()
        {
            // There are two sales and then one purchase, so the purchase gets index 3, not 1.
            List<Record> records = Read("JPK_VAT_2017.xml");

            Assert.Equal(3, records.Count);
            AssertRecord(records[0], 1, RecordType.SALE, "1112223332", "Alfa Sp. z o.o.", "FV/1/2018");
            // A foreign EU VAT number is kept with its country prefix.
            AssertRecord(records[1], 2, RecordType.SALE, "DE123456789", "Beta GmbH", "FV/2/2018");
            AssertRecord(records[2], 3, RecordType.PURCHASE, "3334445554", "Gamma S.A.", "Z/7/2018");
        }

        [Fact]
        public void Read_2016Schema()
        {
            List<Record> records = Read("JPK_VAT_2016.xml");

            Assert.Equal(2, records.Count);
            AssertRecord(records[0], 1, RecordType.SALE, "4445556665", "Delta", "1/2017");
            AssertRecord(records[1], 2, RecordType.PURCHASE, "2223334443", "Epsilon", "E/1/2017");
        }

        /// <summary>
        /// Another kind of JPK file and a file that does not exist both give null rather than an
        /// exception.
        /// </summary>
        [Theory]
        [InlineData("JPK_FA.xml")]
        [InlineData("missing.xml")]
        public void Read_FileThatIsNoReadableLedger_GivesNull(string name)
        {
            Assert.Null(Read(name));
        }

        [Fact]
        public void Read_RowWithoutName_ThrowsWithTheMessage()
        {
            // A row without a name does not lead to null: it throws, with the resource text as its
            // message.
            var err = Assert.Throws<InvalidDataException>(() => Read("JPK_VAT_NoName.xml"));
            Assert.Equal(Properties.Resources.ErrInvalidData, err.Message);
        }
    }
}
