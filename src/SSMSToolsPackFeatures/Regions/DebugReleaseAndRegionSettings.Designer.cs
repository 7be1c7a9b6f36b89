namespace SSMSToolsPackFeatures.Regions {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class DebugReleaseAndRegionSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DebugReleaseAndRegionSettings defaultInstance = ((DebugReleaseAndRegionSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DebugReleaseAndRegionSettings())));
        
        public static DebugReleaseAndRegionSettings Instance() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled {
            get {
                return ((bool)(this["Enabled"]));
            }
            set {
                this["Enabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DebugSectionCommented {
            get {
                return ((bool)(this["DebugSectionCommented"]));
            }
            set {
                this["DebugSectionCommented"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RegionsEnabled {
            get {
                return ((bool)(this["RegionsEnabled"]));
            }
            set {
                this["RegionsEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+K, Ctrl+D")]
        public string AddSectionShortCut {
            get {
                return ((string)(this["AddSectionShortCut"]));
            }
            set {
                this["AddSectionShortCut"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+K, Ctrl+M")]
        public string CreateRegionShortCut {
            get {
                return ((string)(this["CreateRegionShortCut"]));
            }
            set {
                this["CreateRegionShortCut"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+K, Ctrl+J")]
        public string ParseRegionsShortCut {
            get {
                return ((string)(this["ParseRegionsShortCut"]));
            }
            set {
                this["ParseRegionsShortCut"] = value;
            }
        }
    }
}
