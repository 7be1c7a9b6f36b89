namespace SSMSToolsPackFeatures.ReplacementTexts {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class GlobalReplacementTextsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static GlobalReplacementTextsSettings defaultInstance = ((GlobalReplacementTextsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new GlobalReplacementTextsSettings())));
        
        public static GlobalReplacementTextsSettings Instance() {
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
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public global::System.Collections.Specialized.StringCollection ReplacementKeys {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ReplacementKeys"]));
            }
            set {
                this["ReplacementKeys"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public global::System.Collections.Specialized.StringCollection ReplacementValues {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ReplacementValues"]));
            }
            set {
                this["ReplacementValues"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
        public global::System.Collections.Specialized.StringCollection ReplacementValueIsSQL {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ReplacementValueIsSQL"]));
            }
            set {
                this["ReplacementValueIsSQL"] = value;
            }
        }
    }
}
