namespace SSMSToolsPackFeatures.FavoriteConnections {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed partial class FavoriteConnectionsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FavoriteConnectionsSettings _defaultInstance = ((FavoriteConnectionsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FavoriteConnectionsSettings())));
        
        public static FavoriteConnectionsSettings GetInstance() {
            return _defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<FavoriteConnections/>")]
        public string ConnList {
            get {
                return ((string)(this["ConnList"]));
            }
            set {
                this["ConnList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsVisibleOnStartup {
            get {
                return ((bool)(this["IsVisibleOnStartup"]));
            }
            set {
                this["IsVisibleOnStartup"] = value;
            }
        }
    }
}
