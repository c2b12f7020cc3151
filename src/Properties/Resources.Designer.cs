namespace gCalendarSync.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("gCalendarSync.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Icon _041_Sort {
            get {
                object obj = ResourceManager.GetObject("_041_Sort", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap add1 {
            get {
                object obj = ResourceManager.GetObject("add1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] client_secrets {
            get {
                object obj = ResourceManager.GetObject("client_secrets", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cross {
            get {
                object obj = ResourceManager.GetObject("cross", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string detail_1wayG2O {
            get {
                return ResourceManager.GetString("detail_1wayG2O", resourceCulture);
            }
        }
        
        internal static string detail_1wayO2G {
            get {
                return ResourceManager.GetString("detail_1wayO2G", resourceCulture);
            }
        }
        
        internal static string detail_2way {
            get {
                return ResourceManager.GetString("detail_2way", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon gCalendarSync {
            get {
                object obj = ResourceManager.GetObject("gCalendarSync", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon gCalendarSyncError {
            get {
                object obj = ResourceManager.GetObject("gCalendarSyncError", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string msg_CreateGoogleCalendarLabel {
            get {
                return ResourceManager.GetString("msg_CreateGoogleCalendarLabel", resourceCulture);
            }
        }
        
        internal static string msg_CreateOutlookCalendarFolder {
            get {
                return ResourceManager.GetString("msg_CreateOutlookCalendarFolder", resourceCulture);
            }
        }
        
        internal static string msg_ReAuthentication {
            get {
                return ResourceManager.GetString("msg_ReAuthentication", resourceCulture);
            }
        }
        
        internal static string msg_Start {
            get {
                return ResourceManager.GetString("msg_Start", resourceCulture);
            }
        }
        
        internal static string msgChangeLanguage {
            get {
                return ResourceManager.GetString("msgChangeLanguage", resourceCulture);
            }
        }
        
        internal static string msgLogFileNotExist {
            get {
                return ResourceManager.GetString("msgLogFileNotExist", resourceCulture);
            }
        }
        
        internal static string url_Download {
            get {
                return ResourceManager.GetString("url_Download", resourceCulture);
            }
        }
        
        internal static string url_Homepage {
            get {
                return ResourceManager.GetString("url_Homepage", resourceCulture);
            }
        }
        
        internal static string url_Purchase {
            get {
                return ResourceManager.GetString("url_Purchase", resourceCulture);
            }
        }
    }
}
