namespace SSMSToolsPackFeatures.General
{
    /// <summary>
    /// The general options (menu placement, activity log, version check). The first commit holds
    /// no copy of this class and no defaults: each setting starts at its type's default.
    /// </summary>
    internal sealed partial class GeneralSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static GeneralSettings defaultInstance = (GeneralSettings)Synchronized(new GeneralSettings());

        public static GeneralSettings Current => defaultInstance;

        public static GeneralSettings GetInstance() => defaultInstance;

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool IsMenuOnTop { get => (bool)this["IsMenuOnTop"]; set => this["IsMenuOnTop"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool ToolbarVisible { get => (bool)this["ToolbarVisible"]; set => this["ToolbarVisible"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool LoggingEnabled { get => (bool)this["LoggingEnabled"]; set => this["LoggingEnabled"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckForUpdatesAtStartup { get => (bool)this["CheckForUpdatesAtStartup"]; set => this["CheckForUpdatesAtStartup"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string UserEmail { get => (string)this["UserEmail"]; set => this["UserEmail"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string LogDirectory { get => (string)this["LogDirectory"]; set => this["LogDirectory"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string PrependScript { get => (string)this["PrependScript"]; set => this["PrependScript"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string WhatsNewLastShownVersion { get => (string)this["WhatsNewLastShownVersion"]; set => this["WhatsNewLastShownVersion"] = value; }
    }
}
