/*
 * Holds the per-user options of the run-script-on-multiple-targets feature as .NET application
 * settings, all reached through one shared, synchronized instance. Each property reads and writes
 * the settings indexer under a key equal to its own name. The getter casts the stored object back
 * to the property type, and the attribute default applies when the user has stored nothing.
 * ScriptBuilder reads AddUseDbName from GetInstance, and the settings host attaches context to the
 * same instance.
 */
namespace SSMSToolsPackFeatures.RunScriptOnMultipleTargets {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16."+
        "10.0.0")]
    internal sealed class RunScriptOnMultipleTargetsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built once at type initialization and wrapped by Synchronized so access from several
        /// threads is locked. GetInstance returns this same wrapper on every call, so all callers
        /// share one set of values.
        /// </summary>
        private static RunScriptOnMultipleTargetsSettings defaultInstance = ((RunScriptOnMultipleTargetsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new RunScriptOnMultipleTargetsSettings())));
        
        public static RunScriptOnMultipleTargetsSettings GetInstance() {
            return defaultInstance;
        }
        
        /// <summary>
        /// User-scoped, so each user keeps their own value, and assignments stay in memory until
        /// Save is called on the instance.
        /// </summary>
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
        
        /// <summary>
        /// This default XML deserializes to an empty StringCollection rather than null, so callers
        /// can add entries without first checking for null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public global::System.Collections.Specialized.StringCollection DBSaves {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["DBSaves"]));
            }
            set {
                this["DBSaves"] = value;
            }
        }
        
        /// <summary>
        /// Kept as an int with default 1, and the getter's unboxing cast requires the stored object
        /// to really be an int.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AddProgressTracking {
            get {
                return ((int)(this["AddProgressTracking"]));
            }
            set {
                this["AddProgressTracking"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ScriptInNewWindowForEveryDb {
            get {
                return ((int)(this["ScriptInNewWindowForEveryDb"]));
            }
            set {
                this["ScriptInNewWindowForEveryDb"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ExecuteScriptOption {
            get {
                return ((int)(this["ExecuteScriptOption"]));
            }
            set {
                this["ExecuteScriptOption"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ShowSystemDbs {
            get {
                return ((int)(this["ShowSystemDbs"]));
            }
            set {
                this["ShowSystemDbs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSelectedGroup {
            get {
                return ((string)(this["LastSelectedGroup"]));
            }
            set {
                this["LastSelectedGroup"] = value;
            }
        }
        
        /// <summary>
        /// ScriptBuilder.BuildScript reads this only when its checkUseDbSetting argument is true,
        /// and with the default False no useStatement prefix is added in that case.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AddUseDbName {
            get {
                return ((bool)(this["AddUseDbName"]));
            }
            set {
                this["AddUseDbName"] = value;
            }
        }
    }
}
