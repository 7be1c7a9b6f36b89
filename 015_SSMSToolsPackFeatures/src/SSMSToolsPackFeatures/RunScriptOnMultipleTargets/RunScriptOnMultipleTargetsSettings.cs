using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Configuration;

namespace SSMSToolsPackFeatures.RunScriptOnMultipleTargets
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class RunScriptOnMultipleTargetsSettings : ApplicationSettingsBase
    {
        private static RunScriptOnMultipleTargetsSettings defaultInstance = (RunScriptOnMultipleTargetsSettings)SettingsBase.Synchronized(new RunScriptOnMultipleTargetsSettings());

        public static RunScriptOnMultipleTargetsSettings GetDefault()
        {
            return defaultInstance;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Enabled
        {
            get
            {
                return (bool)this[StringTable.fh(47544)];
            }
            set
            {
                this[StringTable.fh(47520)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public StringCollection DBSaves
        {
            get
            {
                return (StringCollection)this[StringTable.fh(47528)];
            }
            set
            {
                this[StringTable.fh(47504)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int AddProgressTracking
        {
            get
            {
                return (int)this[StringTable.fh(47512)];
            }
            set
            {
                this[StringTable.fh(47604)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ScriptInNewWindowForEveryDb
        {
            get
            {
                return (int)this[StringTable.fh(47584)];
            }
            set
            {
                this[StringTable.fh(47556)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ExecuteScriptOption
        {
            get
            {
                return (int)this[StringTable.fh(47672)];
            }
            set
            {
                this[StringTable.fh(47636)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ShowSystemDbs
        {
            get
            {
                return (int)this[StringTable.fh(47616)];
            }
            set
            {
                this[StringTable.fh(47734)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastSelectedGroup
        {
            get
            {
                return (string)this[StringTable.fh(47716)];
            }
            set
            {
                this[StringTable.fh(47702)] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AddUseDbName
        {
            get
            {
                return (bool)this[StringTable.fh(47680)];
            }
            set
            {
                this[StringTable.fh(47799)] = value;
            }
        }

        public RunScriptOnMultipleTargetsSettings()
        {
        }
    }
}
