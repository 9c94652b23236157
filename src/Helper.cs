/*
 * Shared static helpers for the WPF front end cover status brushes, a settings check, message
 * boxes, CSV escaping, record-type labels, API client setup and conversion of GDI+ bitmaps to WPF
 * images. GetClient relies on IsProperlyConfigured, so a client is built only when both key
 * settings are filled in. Record.Write relies on EscapeCSV and ToString to build its CSV columns.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace NIP24
{
    public class Helper
    {
        /// <summary>
        /// VAT.Date and VIES.Date use this format: a four-digit year, then a two-digit month and a
        /// two-digit day, joined by hyphens.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd";

        public static SolidColorBrush StatusNormal
        {
            get {
                // Parses the ARGB hex string into a new brush on every read, while the two getters
                // below return the shared brushes from Brushes.
                return new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString("#FF042271"));
            }
        }

        public static SolidColorBrush StatusWarning
        {
            get { return Brushes.OrangeRed; }
        }

        public static SolidColorBrush StatusError
        {
            get { return Brushes.Red; }
        }

        public static bool IsProperlyConfigured()
        {
            // True only when both stored credentials are non-null and non-empty; their content is
            // not checked.
            return (!String.IsNullOrEmpty(Properties.Settings.Default.KeyId))
                && (!String.IsNullOrEmpty(Properties.Settings.Default.Key));
		}

        public static MessageBoxResult Info(string msg)
        {
            // A null caption leaves the title empty; the three message helpers differ only in the
            // icon shown.
            return MessageBox.Show(msg, null, 
                MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static MessageBoxResult Warning(string msg)
        {
            return MessageBox.Show(msg, null,
                MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static MessageBoxResult Error(string msg)
        {
            return MessageBox.Show(msg, null,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static string EscapeCSV(string s)
        {
            // Doubles each quotation mark so the value can sit inside a quoted CSV field, e.g. a"b
            // becomes a""b; null gives an empty string.
            return (s == null) ? "" : s.Replace("\"", "\"\"");
        }

        public static string ToString(RecordType type)
        {
            if (type.Equals(RecordType.SALE)) {
                return Properties.Resources.RecordTypeSale;
            }
            if (type.Equals(RecordType.PURCHASE)) {
                return Properties.Resources.RecordTypePurchase;
            }
            // Any type other than sale or purchase throws ArgumentException.
            throw new ArgumentException();
        }

        public static NIP24Client GetClient()
        {
            if (!Helper.IsProperlyConfigured()) {
                // Returns null rather than throwing when credentials are missing, so callers must
                // check the result.
                return null;
            }

            NIP24Client client = new NIP24Client(
                    Properties.Settings.Default.KeyId,
                    Properties.Settings.Default.Key);
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            client.Application = "NIP24App/" + String.Format("{0}.{1}.{2}",
                version.Major, version.Minor, version.Build);
            
            return client;
        }

        public static System.Windows.Media.Imaging.BitmapSource 
            BitmapToSource(System.Drawing.Bitmap bitmap)
        {
            if (bitmap == null) {
                throw new ArgumentNullException("bitmap");
            }

            var rect = new System.Drawing.Rectangle(
                0, 0, bitmap.Width, bitmap.Height);
            // Format32bppArgb makes GDI+ return 32-bit pixels whatever the source format, and
            // their in-memory byte order matches WPF's Bgra32.
            var bitmapData = bitmap.LockBits(rect, 
                System.Drawing.Imaging.ImageLockMode.ReadWrite, 
                    System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try {
                // Four bytes per pixel with no row padding, e.g. 10 by 5 pixels gives 200 bytes.
                var size = (rect.Width * rect.Height) * 4;

                return System.Windows.Media.Imaging.BitmapSource.Create(
                    bitmap.Width,
                    bitmap.Height,
                    bitmap.HorizontalResolution,
                    bitmap.VerticalResolution,
                    PixelFormats.Bgra32,
                    null,
                    bitmapData.Scan0,
                    size,
                    bitmapData.Stride);
            } finally {
                // BitmapSource.Create copies the pixels, so the lock can be released once it
                // returns.
                bitmap.UnlockBits(bitmapData);
            }
        }
    }
}
