namespace SSMSToolsPackFeatures.WindowColoring
{
    /// <summary>
    /// The window colouring rules: one entry a rule in each of the parallel lists (server name or
    /// pattern, is-regex, enabled, dock 1-4, ARGB colour, strip text and its ARGB colour) and the
    /// switches of the options page. The first commit holds no copy of this class and no
    /// defaults: each setting starts at its type's default (off, zero, an empty list).
    /// </summary>
    internal sealed partial class WindowColoringSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static WindowColoringSettings defaultInstance = (WindowColoringSettings)Synchronized(new WindowColoringSettings());

        public static WindowColoringSettings Get() => defaultInstance;

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool Enabled { get => (bool)this["Enabled"]; set => this["Enabled"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool ApplyColorToRegisteredServers { get => (bool)this["ApplyColorToRegisteredServers"]; set => this["ApplyColorToRegisteredServers"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool ApplyColorToTab { get => (bool)this["ApplyColorToTab"]; set => this["ApplyColorToTab"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool ApplyColorToObjectExplorer { get => (bool)this["ApplyColorToObjectExplorer"]; set => this["ApplyColorToObjectExplorer"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool ShowExecAnimationOnTab { get => (bool)this["ShowExecAnimationOnTab"]; set => this["ShowExecAnimationOnTab"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int ColorStripSize { get => (int)this["ColorStripSize"]; set => this["ColorStripSize"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ServerName { get => (global::System.Collections.Specialized.StringCollection)this["ServerName"]; set => this["ServerName"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection StripIsRegex { get => (global::System.Collections.Specialized.StringCollection)this["StripIsRegex"]; set => this["StripIsRegex"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection ColoringEnabled { get => (global::System.Collections.Specialized.StringCollection)this["ColoringEnabled"]; set => this["ColoringEnabled"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection StripDock { get => (global::System.Collections.Specialized.StringCollection)this["StripDock"]; set => this["StripDock"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection StripColor { get => (global::System.Collections.Specialized.StringCollection)this["StripColor"]; set => this["StripColor"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection CustomText { get => (global::System.Collections.Specialized.StringCollection)this["CustomText"]; set => this["CustomText"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection CustomTextColor { get => (global::System.Collections.Specialized.StringCollection)this["CustomTextColor"]; set => this["CustomTextColor"] = value; }
    }
}
