using System.CodeDom.Compiler;
using System.Configuration;

namespace SSMSToolsPackFeatures.Licensing
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class LicensingSettings : ApplicationSettingsBase
    {
        public static LicensingSettings GetInstance() => LicensingSettings.defaultInstance;

        private static LicensingSettings defaultInstance = (LicensingSettings) Synchronized((SettingsBase) new LicensingSettings());

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowAtStartup
        {
            get => (bool) this[StringTable.GetString(62261)];
            set => this[StringTable.GetString(62219)] = (object) value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public long LicenseExpiredLastShown
        {
            get => (long) this[StringTable.GetString(62233)];
            set => this[StringTable.GetString(62177)] = (object) value;
        }
    }
}
