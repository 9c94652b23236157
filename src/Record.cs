/*
 * Holds one ledger row read from a JPK file plus the results of up to three checks, shown in a
 * property grid and written out as one CSV line. Only the three check properties raise
 * PropertyChanged, so the display refreshes when a check result is assigned. The identifying
 * fields do not notify.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.IO;

namespace NIP24
{
    public class Record : INotifyPropertyChanged
    {
        Firm firm;
        VAT vat;
        VIES vies;

        public event PropertyChangedEventHandler PropertyChanged;

        [Category(@"Ogólne")]
        [DisplayName(@"Indeks")]
        public int Index
        {
            get;
            set;
        }

        [Category(@"Ogólne")]
        [DisplayName(@"Typ")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemsSource(typeof(RecordTypeItemsSource))]
        public RecordType Type
        {
            get;
            set;
        }

        [Category(@"Ogólne")]
        [DisplayName(@"Numer NIP")]
        public string NIP
        {
            get;
            set;
        }

        [Category(@"Ogólne")]
        [DisplayName(@"Nazwa firmy")]
        public string Name
        {
            get;
            set;
        }

        [Category(@"Ogólne")]
        [DisplayName(@"Numer dokumentu")]
        public string Invoice
        {
            get;
            set;
        }

        [Category(@"Sprawdzenia")]
        [DisplayName(@"Status firmy")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public Firm Firm
        {
            get { return firm; }
            set {
                this.firm = value;
                NotifyPropertyChanged("Firm");
            }
        }

        [Category(@"Sprawdzenia")]
        [DisplayName(@"Status VAT")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public VAT VAT
        {
            get { return vat; }
            set {
                this.vat = value;
                NotifyPropertyChanged("VAT");
            }
        }

        [Category(@"Sprawdzenia")]
        [DisplayName(@"Status VIES")]
        [Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ExpandableObject]
        public VIES VIES
        {
            get { return vies; }
            set {
                this.vies = value;
                NotifyPropertyChanged("VIES");
            }
        }

        public void Write(Stream s)
        {
            // Helper.ToString throws for a type other than sale or purchase, and then nothing is
            // written.
            string str = String.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"",
                Index, Helper.ToString(Type), NIP, Helper.EscapeCSV(Name), Helper.EscapeCSV(Invoice));
            // Each check adds three columns only when present, so a line has 5, 8 or 11 fields;
            // groups are unlabeled, so with no Firm result the VAT columns land at positions 6 to
            // 8.
            if (Firm != null) {
                str += String.Format(",\"{0}\",\"{1}\",\"{2}\"",
                    Helper.EscapeCSV(Firm.Status), Firm.Code, Firm.Date);
            }
            if (VAT != null) {
                str += String.Format(",\"{0}\",\"{1}\",\"{2}\"",
                    Helper.EscapeCSV(VAT.Status), VAT.Code, VAT.Date);
            }
            if (VIES != null) {
                str += String.Format(",\"{0}\",\"{1}\",\"{2}\"",
                    Helper.EscapeCSV(VIES.Status), VIES.Code, VIES.Date);
            }
            str += "\r\n";

            // Code page 0 asks for the system default encoding, so how non-ASCII characters are
            // written depends on the machine.
            byte[] bs = System.Text.Encoding.GetEncoding(0).GetBytes(str);
            s.Write(bs, 0, bs.Length);
        }
        
        private void NotifyPropertyChanged(String name)
        {
            // Nothing is raised when no handler is attached.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
