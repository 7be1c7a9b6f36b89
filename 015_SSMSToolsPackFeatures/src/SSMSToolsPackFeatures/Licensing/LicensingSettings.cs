using System.CodeDom.Compiler;
using System.Configuration;

namespace SSMSToolsPackFeatures.Licensing
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class LicensingSettings : global::System.Configuration.ApplicationSettingsBase {
        private static LicensingSettings defaultInstance = ((LicensingSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new LicensingSettings())));
        
        public static LicensingSettings Instance() {
            return LicensingSettings.defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowAtStartup {
            get {
                return ((bool)(this[StringTable.fh(37622)]));
            }
            set {
                this[StringTable.fh(37604)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long LicenseExpiredLastShown {
            get {
                return ((long)(this[StringTable.fh(37610)]));
            }
            set {
                this[StringTable.fh(37570)] = value;
            }
        }
    }
}
