namespace NIP24.Properties {
    /// <summary>
    ///   Klasa wyodrębniająca zasób magazynowany opisowo itd.
    /// </summary>
    // Klasa wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, należy edytować plik ResX, a następnie
    // ponownie uruchomić narzędzie ResGen z opcją /str lub ponownie utworzyć
    // projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NIP24.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania bieżącą właściwość CurrentUICulture wątku bieżącego dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej silnie typizowanej klasy zasobów.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AppInfo {
            get {
                return ResourceManager.GetString("AppInfo", resourceCulture);
            }
        }
        
        internal static string BoolFalse {
            get {
                return ResourceManager.GetString("BoolFalse", resourceCulture);
            }
        }
        
        internal static string BoolTrue {
            get {
                return ResourceManager.GetString("BoolTrue", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap document_num_small {
            get {
                object obj = ResourceManager.GetObject("document_num_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DocURL {
            get {
                return ResourceManager.GetString("DocURL", resourceCulture);
            }
        }
        
        internal static string ErrInvalidData {
            get {
                return ResourceManager.GetString("ErrInvalidData", resourceCulture);
            }
        }
        
        internal static string ErrNoCheckType {
            get {
                return ResourceManager.GetString("ErrNoCheckType", resourceCulture);
            }
        }
        
        internal static string ErrNoRecords {
            get {
                return ResourceManager.GetString("ErrNoRecords", resourceCulture);
            }
        }
        
        internal static string ErrNotConfigured {
            get {
                return ResourceManager.GetString("ErrNotConfigured", resourceCulture);
            }
        }
        
        internal static string ErrOutputFormat {
            get {
                return ResourceManager.GetString("ErrOutputFormat", resourceCulture);
            }
        }
        
        internal static string ErrUnsupportedFormat {
            get {
                return ResourceManager.GetString("ErrUnsupportedFormat", resourceCulture);
            }
        }
        
        internal static string FilterInputFile {
            get {
                return ResourceManager.GetString("FilterInputFile", resourceCulture);
            }
        }
        
        internal static string FilterOutputFile {
            get {
                return ResourceManager.GetString("FilterOutputFile", resourceCulture);
            }
        }
        
        internal static string FirmActive {
            get {
                return ResourceManager.GetString("FirmActive", resourceCulture);
            }
        }
        
        internal static string FirmNotActive {
            get {
                return ResourceManager.GetString("FirmNotActive", resourceCulture);
            }
        }
        
        internal static string LayoutDocumentTitle {
            get {
                return ResourceManager.GetString("LayoutDocumentTitle", resourceCulture);
            }
        }
        
        internal static string LoginURL {
            get {
                return ResourceManager.GetString("LoginURL", resourceCulture);
            }
        }
        
        internal static string NotChecked {
            get {
                return ResourceManager.GetString("NotChecked", resourceCulture);
            }
        }
        
        internal static string OutputFileSuffix {
            get {
                return ResourceManager.GetString("OutputFileSuffix", resourceCulture);
            }
        }
        
        internal static string RecordTypePurchase {
            get {
                return ResourceManager.GetString("RecordTypePurchase", resourceCulture);
            }
        }
        
        internal static string RecordTypeSale {
            get {
                return ResourceManager.GetString("RecordTypeSale", resourceCulture);
            }
        }
        
        internal static string StatusBarItemCount {
            get {
                return ResourceManager.GetString("StatusBarItemCount", resourceCulture);
            }
        }
        
        internal static string StatusBarPurchasesCount {
            get {
                return ResourceManager.GetString("StatusBarPurchasesCount", resourceCulture);
            }
        }
        
        internal static string StatusBarSalesCount {
            get {
                return ResourceManager.GetString("StatusBarSalesCount", resourceCulture);
            }
        }
        
        internal static string VIESNotValid {
            get {
                return ResourceManager.GetString("VIESNotValid", resourceCulture);
            }
        }
        
        internal static string VIESValid {
            get {
                return ResourceManager.GetString("VIESValid", resourceCulture);
            }
        }
    }
}
