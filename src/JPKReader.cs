/*
 * Loads an XML file and tries the newer JPK_VAT schema namespace first, then the older one. Each
 * attempt checks that the header form code is JPK_VAT and then hands the document to a shared row
 * reader. That reader turns every sales row and then every purchase row into a Record with a
 * running index. Errors from loading or from a missing header come back as null, while an
 * InvalidDataException raised by the row reader passes through every catch filter to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace NIP24
{
    /// <summary>
    /// Reads a JPK_VAT ledger file into records and returns null when the file cannot be read. A
    /// JPK_VAT row without a name or document number throws InvalidDataException.
    /// </summary>
    public class JPKReader : IReader
    {
        public List<Record> Read(string filename)
        {
            try {
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched during Load.
                doc.XmlResolver = null;
                doc.Load(filename);
                // Both version readers share ReadJPK_VAT and differ only in the namespace bound to
                // tns, so a file is read by whichever version's namespace matches its elements.
                List<Record> records = ReadJPK_VAT_v3(doc);
                if (records == null) {
                    records = ReadJPK_VAT_v2(doc);
                    if (records == null) {
                        return null;
                    }
                }
                return records;
            } catch (Exception e) when (!(e is InvalidDataException)) {
            }
            return null;
        }

        private List<Record> ReadJPK_VAT_v2(XmlDocument doc)
        {
            try {
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                nsmgr.AddNamespace("tns", "http://jpk.mf.gov.pl/wzor/2016/10/26/10261/");
                nsmgr.AddNamespace("etd", "http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2016/01/25/eD/DefinicjeTypy/");
                nsmgr.AddNamespace("kck", "http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2013/05/23/eD/KodyCECHKRAJOW/");

                // If the form code node is missing, for example because the namespace does not
                // match, SelectSingleNode returns null and the resulting NullReferenceException is
                // caught below, giving null.
                if (!doc.SelectSingleNode("/tns:JPK/tns:Naglowek/tns:KodFormularza/text()", nsmgr)
                        .Value.Equals("JPK_VAT")) {
                    return null;
                }

                return ReadJPK_VAT(doc, nsmgr);
            } catch (Exception e) when (!(e is InvalidDataException)) {
            }
            return null;
        }

        private List<Record> ReadJPK_VAT_v3(XmlDocument doc)
        {
            try {
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                nsmgr.AddNamespace("tns", "http://jpk.mf.gov.pl/wzor/2017/11/13/1113/");
                nsmgr.AddNamespace("etd", "http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2016/01/25/eD/DefinicjeTypy/");
                nsmgr.AddNamespace("kck", "http://crd.gov.pl/xml/schematy/dziedzinowe/mf/2013/05/23/eD/KodyCECHKRAJOW/");

                if (!doc.SelectSingleNode("/tns:JPK/tns:Naglowek/tns:KodFormularza/text()", nsmgr)
                        .Value.Equals("JPK_VAT")) {
                    return null;
                }

                return ReadJPK_VAT(doc, nsmgr);
            } catch (Exception e) when (!(e is InvalidDataException)) {
            }
            return null;
        }

        private List<Record> ReadJPK_VAT(XmlDocument doc, XmlNamespaceManager nsmgr)
        {
            try {
                List<Record> records = new List<Record>();

                // index numbers records across both loops, so purchases continue after sales; e.g.
                // three sales and two purchases give indexes 1 to 5.
                int index = 1;
                // XPath positions are 1-based; the scan stops at the first SprzedazWiersz that has
                // no NrKontrahenta text node.
                int i = 1;
                XmlNode node = doc.SelectSingleNode(
                        "/tns:JPK/tns:SprzedazWiersz["+ i +"]/tns:NrKontrahenta/text()", nsmgr);
                while (node != null) {
                    Record record = new Record();
                    record.Index = index++;
                    record.Type = RecordType.SALE;
                    record.NIP = node.Value;
                    // A missing name or document number node makes .Value throw, and the catch
                    // below turns that into InvalidDataException, discarding the records already
                    // read.
                    record.Name = doc.SelectSingleNode(
                            "/tns:JPK/tns:SprzedazWiersz[" + i + "]/tns:NazwaKontrahenta/text()", nsmgr).Value;
                    record.Invoice = doc.SelectSingleNode(
                            "/tns:JPK/tns:SprzedazWiersz[" + i + "]/tns:DowodSprzedazy/text()", nsmgr).Value;
                    records.Add(record);
                    ++i;
                    node = doc.SelectSingleNode(
                            "/tns:JPK/tns:SprzedazWiersz[" + i + "]/tns:NrKontrahenta/text()", nsmgr);
                }

                // Purchase rows are scanned the same way, keyed on the supplier number.
                int j = 1;
                node = doc.SelectSingleNode(
                        "/tns:JPK/tns:ZakupWiersz[" + j + "]/tns:NrDostawcy/text()", nsmgr);
                while (node != null) {
                    Record record = new Record();
                    record.Index = index++;
                    record.Type = RecordType.PURCHASE;
                    record.NIP = node.Value;
                    record.Name = doc.SelectSingleNode(
                            "/tns:JPK/tns:ZakupWiersz[" + j + "]/tns:NazwaDostawcy/text()", nsmgr).Value;
                    record.Invoice = doc.SelectSingleNode(
                            "/tns:JPK/tns:ZakupWiersz[" + j + "]/tns:DowodZakupu/text()", nsmgr).Value;
                    records.Add(record);
                    ++j;
                    node = doc.SelectSingleNode(
                            "/tns:JPK/tns:ZakupWiersz[" + j + "]/tns:NrDostawcy/text()", nsmgr);
                }

                return records;
            } catch (Exception) {
                // Every failure while reading rows surfaces as InvalidDataException with the
                // localized message, which Read and both version readers let through.
                throw new InvalidDataException(Properties.Resources.ErrInvalidData);
            }
        }
    }
}
