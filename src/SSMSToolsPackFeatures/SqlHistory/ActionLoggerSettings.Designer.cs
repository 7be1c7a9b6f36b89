namespace SSMSToolsPackFeatures.SqlHistory {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed partial class ActionLoggerSettings : global::System.Configuration.ApplicationSettingsBase {
		
        private static ActionLoggerSettings defaultInstance = ((ActionLoggerSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ActionLoggerSettings())));
		
        public static ActionLoggerSettings GetDefault() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FileSaveEnabled {
            get {
                return ((bool)(this[StringTable.fh(17017)]));
            }
            set {
                this[StringTable.fh(17289)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FileSaveInterval {
            get {
                return ((int)(this[StringTable.fh(17305)]));
            }
            set {
                this[StringTable.fh(17320)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\SSMSTools\\SQLQueryActionLog")]
        public string FileSaveMainPath {
            get {
                return ((string)(this[StringTable.fh(17343)]));
            }
            set {
                this[StringTable.fh(17358)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IF OBJECT_ID(\'ActionLoggerHistory\') IS NULL\r\nBEGIN\r\n\tCREATE TABLE ActionLogger" +
                "History \r\n\t(\r\n\t\tId INT IDENTITY(1, 1) PRIMARY KEY,\r\n\t\tLoggedRowInsertedOn DA" +
                "TETIME DEFAULT (GETUTCDATE()),\r\n\t\tExecutedBy NVARCHAR(200),\r\n\t\tComputerName N" +
                "VARCHAR(200),\r\n\t\tDocumentCaption\tNVARCHAR(200),\r\n\t\tExecutedOn DATETIME,\r\n\t\tQ" +
                "ueryText NTEXT\r\n\t)\r\nEND\r\n\r\nINSERT INTO ActionLoggerHistory (ExecutedBy, Comp" +
                "uterName, DocumentCaption, ExecutedOn, QueryText)\r\nSELECT |ExecutedBy|, |Computer" +
                "Name|, |DocumentCaption|, |ExecutedOn|, |QueryText|")]
        public string DbSaveInsertScript {
            get {
                return ((string)(this[StringTable.fh(17373)]));
            }
            set {
                this[StringTable.fh(17394)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int DbSaveInterval {
            get {
                return ((int)(this[StringTable.fh(17159)]));
            }
            set {
                this[StringTable.fh(17168)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DbSaveEnabled {
            get {
                return ((bool)(this[StringTable.fh(17185)]));
            }
            set {
                this[StringTable.fh(17203)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DbSaveConnString {
            get {
                return ((string)(this[StringTable.fh(17213)]));
            }
            set {
                this[StringTable.fh(17228)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+K, Ctrl+H")]
        public string OpenHistoryShortCut {
            get {
                return ((string)(this[StringTable.fh(17251)]));
            }
            set {
                this[StringTable.fh(17271)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+K, Ctrl+S")]
        public string CurrentWindowHistoryShortCut {
            get {
                return ((string)(this[StringTable.fh(16523)]));
            }
            set {
                this[StringTable.fh(16550)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("35")]
        public int WindowHistoryRowHeight {
            get {
                return ((int)(this[StringTable.fh(16577)]));
            }
            set {
                this[StringTable.fh(16602)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowOnFirstSQLWindowActivation {
            get {
                return ((bool)(this[StringTable.fh(16627)]));
            }
            set {
                this[StringTable.fh(16396)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-5")]
        public int DaysBeforeToday {
            get {
                return ((int)(this[StringTable.fh(16429)]));
            }
            set {
                this[StringTable.fh(16445)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DaysAfterToday {
            get {
                return ((int)(this[StringTable.fh(16461)]));
            }
            set {
                this[StringTable.fh(16478)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DeleteLogFiles {
            get {
                return ((bool)(this[StringTable.fh(16495)]));
            }
            set {
                this[StringTable.fh(16504)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public int DeleteLogFilesValue {
            get {
                return ((int)(this[StringTable.fh(16777)]));
            }
            set {
                this[StringTable.fh(16797)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int DeleteLogFilesTimeUnit {
            get {
                return ((int)(this[StringTable.fh(16817)]));
            }
            set {
                this[StringTable.fh(16842)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public decimal MaxLOC {
            get {
                return ((decimal)(this[StringTable.fh(16867)]));
            }
            set {
                this[StringTable.fh(16868)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TabContentSaveEnabled {
            get {
                return ((bool)(this[StringTable.fh(16877)]));
            }
            set {
                this[StringTable.fh(16647)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int TabContentSaveInterval {
            get {
                return ((int)(this[StringTable.fh(16665)]));
            }
            set {
                this[StringTable.fh(16690)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\SSMSTools\\SQLFullWindowContentLog")]
        public string TabContentSaveMainPath {
            get {
                return ((string)(this[StringTable.fh(16715)]));
            }
            set {
                this[StringTable.fh(16732)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("c:\\SSMSTools\\SQLTabSessions")]
        public string TabSessionsSaveMainPath {
            get {
                return ((string)(this[StringTable.fh(16757)]));
            }
            set {
                this[StringTable.fh(32397)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ctrl+K, Ctrl+T")]
        public string TabSessionsWindowShortCut {
            get {
                return ((string)(this[StringTable.fh(32421)]));
            }
            set {
                this[StringTable.fh(32451)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CurrentWindowHistoryStartUpVisibility {
            get {
                return ((bool)(this[StringTable.fh(32473)]));
            }
            set {
                this[StringTable.fh(32259)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CurrentWindowHistoryEnabled {
            get {
                return ((bool)(this[StringTable.fh(32293)]));
            }
            set {
                this[StringTable.fh(32321)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoSaveExistingFiles {
            get {
                return ((bool)(this[StringTable.fh(32349)]));
            }
            set {
                this[StringTable.fh(32375)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableExclusions {
            get {
                return ((bool)(this[StringTable.fh(32649)]));
            }
            set {
                this[StringTable.fh(32664)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/*STP_ExcludeFromSqlHistory*/")]
        public string ExclusionIdentifier {
            get {
                return ((string)(this[StringTable.fh(32687)]));
            }
            set {
                this[StringTable.fh(32707)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AskForRestoreTabSession {
            get {
                return ((bool)(this[StringTable.fh(32727)]));
            }
            set {
                this[StringTable.fh(32751)] = value;
            }
        }
    }
}
