namespace gCalendarSync.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "" +
        "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        public Settings() {
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int cmbLanguage_SelectedIndex {
            get {
                return ((int)(this["cmbLanguage_SelectedIndex"]));
            }
            set {
                this["cmbLanguage_SelectedIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Outlook Sync")]
        public string cmbGoogleCalendarLabelText {
            get {
                return ((string)(this["cmbGoogleCalendarLabelText"]));
            }
            set {
                this["cmbGoogleCalendarLabelText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GoogleAccountName {
            get {
                return ((string)(this["GoogleAccountName"]));
            }
            set {
                this["GoogleAccountName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int numSyncIntervalValue2 {
            get {
                return ((int)(this["numSyncIntervalValue2"]));
            }
            set {
                this["numSyncIntervalValue2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int cmbProxy_SelectedIndex {
            get {
                return ((int)(this["cmbProxy_SelectedIndex"]));
            }
            set {
                this["cmbProxy_SelectedIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<SyncDetail> SyncDetails {
            get {
                return ((global::System.Collections.Generic.List<SyncDetail>)(this["SyncDetails"]));
            }
            set {
                this["SyncDetails"] = value;
            }
        }
    }
}
