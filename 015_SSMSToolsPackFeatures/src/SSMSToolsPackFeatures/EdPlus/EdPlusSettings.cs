namespace SSMSToolsPackFeatures.EdPlus {
    
    
    /// <summary>
    /// The query editor's extra settings (SELECT * expansion). Their defaults are not in the first
    /// commit, so each one starts at its type's default: off, zero.
    /// </summary>
    internal sealed class EdPlusSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static EdPlusSettings defaultInstance = ((EdPlusSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new EdPlusSettings())));
        
        public static EdPlusSettings Default() {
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
        
        /// <summary>
        /// 0 turns SELECT * expansion off, 1 expands on Tab, 2 on Enter, any other value on both.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int EnableExpandStar {
            get {
                return ((int)(this["EnableExpandStar"]));
            }
            set {
                this["EnableExpandStar"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IncludeTableAliasForSingleTable {
            get {
                return ((bool)(this["IncludeTableAliasForSingleTable"]));
            }
            set {
                this["IncludeTableAliasForSingleTable"] = value;
            }
        }
    }
}
