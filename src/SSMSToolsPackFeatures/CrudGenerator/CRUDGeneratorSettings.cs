namespace SSMSToolsPackFeatures.CrudGenerator
{
    /// <summary>
    /// The CRUD generator's settings, written from their callers (012's command, 016's page): the
    /// switch, the general options and, per statement, prefix, suffix, template and options, plus the
    /// saved templates as XML. The defaults are not in the first commit: off, empty, the SQL client's
    /// 30-second timeout, no saved templates.
    /// </summary>
    internal sealed class CRUDGeneratorSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static CRUDGeneratorSettings defaultInstance = ((CRUDGeneratorSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new CRUDGeneratorSettings())));

        public static CRUDGeneratorSettings GetProperties()
        {
            return defaultInstance;
        }

        public static CRUDGeneratorSettings GetDefault()
        {
            return defaultInstance;
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Enabled
        {
            get { return ((bool)(this["Enabled"])); }
            set { this["Enabled"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ClosePleaseWait
        {
            get { return ((bool)(this["ClosePleaseWait"])); }
            set { this["ClosePleaseWait"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GeneralPrefix
        {
            get { return ((string)(this["GeneralPrefix"])); }
            set { this["GeneralPrefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ColumnSortOrdinal
        {
            get { return ((bool)(this["ColumnSortOrdinal"])); }
            set { this["ColumnSortOrdinal"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int GeneralCommandTimeout
        {
            get { return ((int)(this["GeneralCommandTimeout"])); }
            set { this["GeneralCommandTimeout"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectPrefix
        {
            get { return ((string)(this["SelectPrefix"])); }
            set { this["SelectPrefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectSuffix
        {
            get { return ((string)(this["SelectSuffix"])); }
            set { this["SelectSuffix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectTemplate
        {
            get { return ((string)(this["SelectTemplate"])); }
            set { this["SelectTemplate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SelectAllDataIfNullInput
        {
            get { return ((bool)(this["SelectAllDataIfNullInput"])); }
            set { this["SelectAllDataIfNullInput"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateSprocSelect
        {
            get { return ((bool)(this["CreateSprocSelect"])); }
            set { this["CreateSprocSelect"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertPrefix
        {
            get { return ((string)(this["InsertPrefix"])); }
            set { this["InsertPrefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertSuffix
        {
            get { return ((string)(this["InsertSuffix"])); }
            set { this["InsertSuffix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertTemplate
        {
            get { return ((string)(this["InsertTemplate"])); }
            set { this["InsertTemplate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertReturnRow
        {
            get { return ((bool)(this["InsertReturnRow"])); }
            set { this["InsertReturnRow"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateSprocInsert
        {
            get { return ((bool)(this["CreateSprocInsert"])); }
            set { this["CreateSprocInsert"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdatePrefix
        {
            get { return ((string)(this["UpdatePrefix"])); }
            set { this["UpdatePrefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdateSuffix
        {
            get { return ((string)(this["UpdateSuffix"])); }
            set { this["UpdateSuffix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdateTemplate
        {
            get { return ((string)(this["UpdateTemplate"])); }
            set { this["UpdateTemplate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpdateReturnRow
        {
            get { return ((bool)(this["UpdateReturnRow"])); }
            set { this["UpdateReturnRow"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateSprocUpdate
        {
            get { return ((bool)(this["CreateSprocUpdate"])); }
            set { this["CreateSprocUpdate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DeletePrefix
        {
            get { return ((string)(this["DeletePrefix"])); }
            set { this["DeletePrefix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DeleteSuffix
        {
            get { return ((string)(this["DeleteSuffix"])); }
            set { this["DeleteSuffix"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DeleteTemplate
        {
            get { return ((string)(this["DeleteTemplate"])); }
            set { this["DeleteTemplate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CreateSprocDelete
        {
            get { return ((bool)(this["CreateSprocDelete"])); }
            set { this["CreateSprocDelete"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<bookmarks />")]
        public string CrudTemplates
        {
            get { return ((string)(this["CrudTemplates"])); }
            set { this["CrudTemplates"] = value; }
        }
    }
}
