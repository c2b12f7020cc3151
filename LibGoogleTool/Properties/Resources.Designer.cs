namespace LibGoogleTool.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LibGoogleTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string msg_GoogleAuthError {
            get {
                return ResourceManager.GetString("msg_GoogleAuthError", resourceCulture);
            }
        }

        public static string msg_ChangeLabel {
            get {
                return ResourceManager.GetString("msg_ChangeLabel", resourceCulture);
            }
        }

        public static string msg_LabelSyncCount {
            get {
                return ResourceManager.GetString("msg_LabelSyncCount", resourceCulture);
            }
        }

        public static string msg_LicenseExpired {
            get {
                return ResourceManager.GetString("msg_LicenseExpired", resourceCulture);
            }
        }

        public static string msg_LicenseExpiredException {
            get {
                return ResourceManager.GetString("msg_LicenseExpiredException", resourceCulture);
            }
        }

        public static string msg_GoogleLabelNotFound {
            get {
                return ResourceManager.GetString("msg_GoogleLabelNotFound", resourceCulture);
            }
        }

        public static string msg_GoogleLabelDuplicated {
            get {
                return ResourceManager.GetString("msg_GoogleLabelDuplicated", resourceCulture);
            }
        }

        public static string msg_OutlookLabelNotFound {
            get {
                return ResourceManager.GetString("msg_OutlookLabelNotFound", resourceCulture);
            }
        }

        public static string msg_OutlookLabelDuplicated {
            get {
                return ResourceManager.GetString("msg_OutlookLabelDuplicated", resourceCulture);
            }
        }

        public static string msg_NewVersion {
            get {
                return ResourceManager.GetString("msg_NewVersion", resourceCulture);
            }
        }

        public static string msg_LatestVersion {
            get {
                return ResourceManager.GetString("msg_LatestVersion", resourceCulture);
            }
        }

        public static string msg_KB2468871 {
            get {
                return ResourceManager.GetString("msg_KB2468871", resourceCulture);
            }
        }

        public static string msg_Connecting {
            get {
                return ResourceManager.GetString("msg_Connecting", resourceCulture);
            }
        }

        public static string msg_Version {
            get {
                return ResourceManager.GetString("msg_Version", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap syncDown {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("syncDown", resourceCulture)));
            }
        }

        public static System.Drawing.Bitmap syncUp {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("syncUp", resourceCulture)));
            }
        }

        public static System.Drawing.Bitmap syncBoth {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("syncBoth", resourceCulture)));
            }
        }
    }
}
