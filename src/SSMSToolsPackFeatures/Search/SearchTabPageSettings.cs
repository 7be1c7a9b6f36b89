namespace SSMSToolsPackFeatures.Search {
    
    
    /// <summary>
    /// The results-grid search: the texts searched before, the last search type, and the search
    /// command's shortcut. No part of the first commit declares this class or its defaults, so each
    /// value starts at its type's default.
    /// </summary>
    internal sealed class SearchTabPageSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static SearchTabPageSettings defaultInstance = ((SearchTabPageSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SearchTabPageSettings())));
        
        public static SearchTabPageSettings GetInstance() {
            return defaultInstance;
        }
        
        // the same settings under the name that 016's object search uses
        public static SearchTabPageSettings GetDefault() {
            return defaultInstance;
        }
        
        /// <summary>
        /// The object search's saved searches (016 <c>SavedSearchForm</c>), each "name:search text".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection SavedSearchValues {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SavedSearchValues"]));
            }
            set {
                this["SavedSearchValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection SearchItems {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["SearchItems"]));
            }
            set {
                this["SearchItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastSearchTypeIndex {
            get {
                return ((int)(this["LastSearchTypeIndex"]));
            }
            set {
                this["LastSearchTypeIndex"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RunSearchShortCut {
            get {
                return ((string)(this["RunSearchShortCut"]));
            }
            set {
                this["RunSearchShortCut"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RunSearchIsDefault {
            get {
                return ((bool)(this["RunSearchIsDefault"]));
            }
            set {
                this["RunSearchIsDefault"] = value;
            }
        }
    }
    
    /// <summary>
    /// The search tools' mouse shortcut, which the search form's link makes the search command's
    /// shortcut. Not in the first commit either.
    /// </summary>
    internal sealed class SearchToolsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static SearchToolsSettings defaultInstance = ((SearchToolsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SearchToolsSettings())));
        
        public static SearchToolsSettings GetDefault() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MouseShortCut {
            get {
                return ((string)(this["MouseShortCut"]));
            }
            set {
                this["MouseShortCut"] = value;
            }
        }
    }
}
