namespace SSMSToolsPackFeatures.RunCustomScript {
    
    
    /// <summary>
    /// The custom scripts' settings, written from their callers (the feature, its script entries and
    /// its page): the feature's switch and the scripts as parallel lists, one entry per script at the
    /// same index. The defaults are not in the first commit: off, no scripts.
    /// </summary>
    internal sealed class RunCustomScriptSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static RunCustomScriptSettings defaultInstance = ((RunCustomScriptSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new RunCustomScriptSettings())));
        
        public static RunCustomScriptSettings GetDefault() {
            return defaultInstance;
        }
        
        public static RunCustomScriptSettings GetSettings() {
            return defaultInstance;
        }
        
        public static RunCustomScriptSettings GetInstance() {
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
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ScriptNames {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ScriptNames"]));
            }
            set {
                this["ScriptNames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ScriptSQL {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ScriptSQL"]));
            }
            set {
                this["ScriptSQL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection RunScript {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RunScript"]));
            }
            set {
                this["RunScript"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection External {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["External"]));
            }
            set {
                this["External"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ScriptNodes {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ScriptNodes"]));
            }
            set {
                this["ScriptNodes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ScriptPosition {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ScriptPosition"]));
            }
            set {
                this["ScriptPosition"] = value;
            }
        }
    }
}
