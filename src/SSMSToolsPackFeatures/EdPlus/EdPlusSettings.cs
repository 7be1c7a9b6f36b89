namespace SSMSToolsPackFeatures.EdPlus
{
    /// <summary>
    /// The editor options (run statement at cursor, risky-statement checks, tab renaming and
    /// sorting, find in Object Explorer). The first commit holds no copy of this class and no
    /// defaults: each setting starts at its type's default (off, zero, empty), but the three
    /// counts that the options page shows in spinners start at their minimum, 1.
    /// </summary>
    internal sealed partial class EdPlusSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static EdPlusSettings defaultInstance = (EdPlusSettings)Synchronized(new EdPlusSettings());

        public static EdPlusSettings Default() => defaultInstance;

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool Enabled { get => (bool)this["Enabled"]; set => this["Enabled"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckForOpenTx { get => (bool)this["CheckForOpenTx"]; set => this["CheckForOpenTx"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool IgnoreTempTables { get => (bool)this["IgnoreTempTables"]; set => this["IgnoreTempTables"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool EnableFindInOE { get => (bool)this["EnableFindInOE"]; set => this["EnableFindInOE"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckForDropTable { get => (bool)this["CheckForDropTable"]; set => this["CheckForDropTable"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool AutoRenameTabsToFirstNScriptChars { get => (bool)this["AutoRenameTabsToFirstNScriptChars"]; set => this["AutoRenameTabsToFirstNScriptChars"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool RunStatementAtCursorSelectQuery { get => (bool)this["RunStatementAtCursorSelectQuery"]; set => this["RunStatementAtCursorSelectQuery"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool RunStatementAtCursorOnlyUpToCursor { get => (bool)this["RunStatementAtCursorOnlyUpToCursor"]; set => this["RunStatementAtCursorOnlyUpToCursor"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool IncludeTableAliasForSingleTable { get => (bool)this["IncludeTableAliasForSingleTable"]; set => this["IncludeTableAliasForSingleTable"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckForUpdateNoWhere { get => (bool)this["CheckForUpdateNoWhere"]; set => this["CheckForUpdateNoWhere"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckForTruncate { get => (bool)this["CheckForTruncate"]; set => this["CheckForTruncate"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckForDeleteNoWhere { get => (bool)this["CheckForDeleteNoWhere"]; set => this["CheckForDeleteNoWhere"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool TabRenameShowOnlyObjectName { get => (bool)this["TabRenameShowOnlyObjectName"]; set => this["TabRenameShowOnlyObjectName"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool SwitchOnSystemDbOnly { get => (bool)this["SwitchOnSystemDbOnly"]; set => this["SwitchOnSystemDbOnly"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool SwitchDbAutomatically { get => (bool)this["SwitchDbAutomatically"]; set => this["SwitchDbAutomatically"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("False")]
        public bool CheckHarmWhenSelectedTextOnly { get => (bool)this["CheckHarmWhenSelectedTextOnly"]; set => this["CheckHarmWhenSelectedTextOnly"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("1")]
        public int AutoRenameTabsToFirstNScriptCharsLineStart { get => (int)this["AutoRenameTabsToFirstNScriptCharsLineStart"]; set => this["AutoRenameTabsToFirstNScriptCharsLineStart"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("1")]
        public int AutoRenameTabsTakeFirstNChars { get => (int)this["AutoRenameTabsTakeFirstNChars"]; set => this["AutoRenameTabsTakeFirstNChars"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int AutoRenameTabsChoice { get => (int)this["AutoRenameTabsChoice"]; set => this["AutoRenameTabsChoice"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int ShowStartTime { get => (int)this["ShowStartTime"]; set => this["ShowStartTime"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int MaxLinesToAllow { get => (int)this["MaxLinesToAllow"]; set => this["MaxLinesToAllow"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int ExpandStarSort { get => (int)this["ExpandStarSort"]; set => this["ExpandStarSort"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int EnableExpandStar { get => (int)this["EnableExpandStar"]; set => this["EnableExpandStar"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("0")]
        public int AutoRenameTabsToFirstNScriptCharsNextLine { get => (int)this["AutoRenameTabsToFirstNScriptCharsNextLine"]; set => this["AutoRenameTabsToFirstNScriptCharsNextLine"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("1")]
        public int AutoRenameTabsRegexTopLinesRange { get => (int)this["AutoRenameTabsRegexTopLinesRange"]; set => this["AutoRenameTabsRegexTopLinesRange"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string TabSortingOrder { get => (string)this["TabSortingOrder"]; set => this["TabSortingOrder"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string SortTabsShortCut { get => (string)this["SortTabsShortCut"]; set => this["SortTabsShortCut"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string ShowObjectDefinitionShortCut { get => (string)this["ShowObjectDefinitionShortCut"]; set => this["ShowObjectDefinitionShortCut"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string RunStatementUpToCursorShortcut { get => (string)this["RunStatementUpToCursorShortcut"]; set => this["RunStatementUpToCursorShortcut"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string RunStatementAtCursorShortcut { get => (string)this["RunStatementAtCursorShortcut"]; set => this["RunStatementAtCursorShortcut"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string RenameTab { get => (string)this["RenameTab"]; set => this["RenameTab"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FindTabShortCut { get => (string)this["FindTabShortCut"]; set => this["FindTabShortCut"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string FindInOEShortCut { get => (string)this["FindInOEShortCut"]; set => this["FindInOEShortCut"] = value; }

        [global::System.Configuration.UserScopedSetting, global::System.Configuration.DefaultSettingValue("")]
        public string AutoRenameTabsRegex { get => (string)this["AutoRenameTabsRegex"]; set => this["AutoRenameTabsRegex"] = value; }
    }
}
