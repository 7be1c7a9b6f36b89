namespace SSMSToolsPackFeatures.OeCustomFolders {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class OeCustomFoldersSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static OeCustomFoldersSettings defaultInstance = ((OeCustomFoldersSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new OeCustomFoldersSettings())));
        
        public static OeCustomFoldersSettings Instance() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<CF />")]
        public string CustomFolders {
            get {
                return ((string)(this["CustomFolders"]));
            }
            set {
                this["CustomFolders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled {
            get {
                return ((bool)(this["Enabled"]));
            }
            set {
                this["Enabled"] = value;
            }
        }
    }
}
