namespace SSMSToolsPackFeatures.WindowColoring {
    
    
    /// <summary>
    /// The window colouring rules: one entry per rule in each list (server spec, regex flag,
    /// enabled flag, colour as ARGB). The class is not in the first commit; its defaults are not
    /// either, so each value starts at its type's default: off, empty.
    /// </summary>
    internal sealed class WindowColoringSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static WindowColoringSettings defaultInstance = ((WindowColoringSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new WindowColoringSettings())));
        
        public static WindowColoringSettings a() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Enabled {
            get {
                return ((bool)(this["Enabled"]));
            }
            set {
                this["Enabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection ServerName {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ServerName"]));
            }
            set {
                this["ServerName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection StripIsRegex {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["StripIsRegex"]));
            }
            set {
                this["StripIsRegex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection ColoringEnabled {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ColoringEnabled"]));
            }
            set {
                this["ColoringEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection StripColor {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["StripColor"]));
            }
            set {
                this["StripColor"] = value;
            }
        }
    }
}
