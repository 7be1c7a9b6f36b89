namespace SSMSToolsPackFeatures.GridDataOperations {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class GridDataOperationsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GridDataOperationsSettings defaultInstance = ((GridDataOperationsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GridDataOperationsSettings())));
        
        public static GridDataOperationsSettings GetInstance() {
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
        [global::System.Configuration.DefaultSettingValueAttribute("40")]
        public int TopNValues {
            get {
                return ((int)(this["TopNValues"]));
            }
            set {
                this["TopNValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public short NumberOfDecimalPlaces {
            get {
                return ((short)(this["NumberOfDecimalPlaces"]));
            }
            set {
                this["NumberOfDecimalPlaces"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100000")]
        public int MaxCells {
            get {
                return ((int)(this["MaxCells"]));
            }
            set {
                this["MaxCells"] = value;
            }
        }
    }
}
