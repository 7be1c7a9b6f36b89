namespace SSMSToolsPackFeatures.TextFormat {
    
    
    /// <summary>
    /// The T-SQL formatting settings. Their defaults are not in the first commit, so each one starts
    /// at its type's default: off, empty.
    /// </summary>
    internal sealed class TextFormatSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static TextFormatSettings defaultInstance = ((TextFormatSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TextFormatSettings())));
        
        public static TextFormatSettings Settings() {
            return defaultInstance;
        }
        
        public static TextFormatSettings GetInstance() {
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
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FormatKeywords {
            get {
                return ((bool)(this["FormatKeywords"]));
            }
            set {
                this["FormatKeywords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FormatKeywordsShortCut {
            get {
                return ((string)(this["FormatKeywordsShortCut"]));
            }
            set {
                this["FormatKeywordsShortCut"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SetToUpper {
            get {
                return ((bool)(this["SetToUpper"]));
            }
            set {
                this["SetToUpper"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ActiveKeyWords {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ActiveKeyWords"]));
            }
            set {
                this["ActiveKeyWords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection InactiveKeyWords {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["InactiveKeyWords"]));
            }
            set {
                this["InactiveKeyWords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FormatDatabaseObjects {
            get {
                return ((bool)(this["FormatDatabaseObjects"]));
            }
            set {
                this["FormatDatabaseObjects"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QuoteDbObjects {
            get {
                return ((bool)(this["QuoteDbObjects"]));
            }
            set {
                this["QuoteDbObjects"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FullyQualifyKeywords {
            get {
                return ((bool)(this["FullyQualifyKeywords"]));
            }
            set {
                this["FullyQualifyKeywords"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowLongDurationWarning {
            get {
                return ((bool)(this["ShowLongDurationWarning"]));
            }
            set {
                this["ShowLongDurationWarning"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AddSemicolonsToStatements {
            get {
                return ((bool)(this["AddSemicolonsToStatements"]));
            }
            set {
                this["AddSemicolonsToStatements"] = value;
            }
        }
    }
}
