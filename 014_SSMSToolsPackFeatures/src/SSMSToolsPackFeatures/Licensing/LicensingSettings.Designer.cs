namespace SSMSToolsPackFeatures.Licensing {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class LicensingSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static LicensingSettings defaultInstance = ((LicensingSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new LicensingSettings())));
        
        public static LicensingSettings Instance() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowAtStartup {
            get {
                return ((bool)(this["ShowAtStartup"]));
            }
            set {
                this["ShowAtStartup"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long LicenseExpiredLastShown {
            get {
                return ((long)(this["LicenseExpiredLastShown"]));
            }
            set {
                this["LicenseExpiredLastShown"] = value;
            }
        }
    }
}
