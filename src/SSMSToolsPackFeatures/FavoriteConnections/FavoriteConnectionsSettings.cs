/*
 * Keeps per-user settings for favorite connections through ApplicationSettingsBase, behind one
 * synchronized shared instance. The connection list is stored as a single XML string that defaults
 * to an empty FavoriteConnections root element, alongside a visibility flag that defaults to true.
 */
namespace SSMSToolsPackFeatures.FavoriteConnections {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed class FavoriteConnectionsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized;
        /// GetInstance always returns this same object.
        /// </summary>
        private static FavoriteConnectionsSettings defaultInstance = ((FavoriteConnectionsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FavoriteConnectionsSettings())));
        
        public static FavoriteConnectionsSettings GetInstance() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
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
