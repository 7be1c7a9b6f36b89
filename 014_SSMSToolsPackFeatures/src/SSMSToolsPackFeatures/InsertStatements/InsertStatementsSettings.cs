using System.Text;

namespace SSMSToolsPackFeatures.InsertStatements
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class InsertStatementsSettings : global::System.Configuration.ApplicationSettingsBase
    {
        public static InsertStatementsSettings GetInstance()
        {
            return defaultInstance;
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AddGO {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(62186)]));
            }
            set {
                this[ResourceStringLoader.GetString(62192)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WrapInTransaction {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(62206)]));
            }
            set {
                this[ResourceStringLoader.GetString(62088)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IncludeIdentityColumns {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(62106)]));
            }
            set {
                this[ResourceStringLoader.GetString(62131)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NotifyClientAfterBatchEnd {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64840)]));
            }
            set {
                this[ResourceStringLoader.GetString(64866)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64772)]));
            }
            set {
                this[ResourceStringLoader.GetString(64780)] = value;
            }
        }


        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ClosePleaseWait {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64788)]));
            }
            set {
                this[ResourceStringLoader.GetString(64804)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public ulong BatchSize {
            get {
                return ((ulong)(this[ResourceStringLoader.GetString(64820)]));
            }
            set {
                this[ResourceStringLoader.GetString(64830)] = value;
            }
        }


        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Unicode (UTF-8)")]
        public string Encoding {
            get {
                return ((string)(this[ResourceStringLoader.GetString(64960)]));
            }
            set {
                this[ResourceStringLoader.GetString(64971)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("yyyyMMdd HH:mm:ss.fff")]
        public string SelectedDateTimeFormat {
            get {
                return ((string)(this[ResourceStringLoader.GetString(64978)]));
            }
            set {
                this[ResourceStringLoader.GetString(65003)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w" +
            "3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <" +
            "string>yyyyMMdd HH:mm:ss.fff</string>\r\n  <string>yyyy-MM-dd HH:mm:ss.fff</stri" +
            "ng>\r\n  <string>yyyyMMdd\'T\'HH:mm:ss.fff\'Z\'</string>\r\n  <string>yyyy-MM-dd\'T\'HH" +
            ":mm:ss.fff\'Z\'</string>\r\n  <string>yyyy\'.\'MM\'.\'dd HH:mm:ss.fff</string>\r\n  <stri" +
            "ng>yyyy\'/\'MM\'/\'dd HH:mm:ss.fff</string>\r\n  <string>yyyy MMMM</string>\r\n  <string>" +
            "MM\'/\'dd\'/\'yyyy HH:mm:ss.fff</string>\r\n  <string>MM\'.\'dd\'.\'yyyy HH:mm:ss.fff</stri" +
            "ng>\r\n  <string>MM\'/\'dd\'/\'yyyy</string>\r\n  <string>MM\'/\'dd\'/\'yyyy HH:mm</string>\r" +
            "\n  <string>MM\'/\'dd\'/\'yyyy hh:mm tt</string>\r\n  <string>MMMM dd</string>\r\n  <strin" +
            "g>dd\'.\'MM\'.\'yyyy HH:mm:ss.fff</string>\r\n  <string>dddd, dd MMMM yyyy</string>\r\n  <" +
            "string>dddd, dd MMMM yyyy HH:mm</string>\r\n  <string>dddd, dd MMMM yyyy hh:mm tt<" +
            "/string>\r\n  <string>dddd, dd MMMM yyyy H:mm</string>\r\n  <string>dddd, dd MMMM yyy" +
            "y h:mm tt</string>\r\n  <string>dddd, dd MMMM yyyy HH:mm:ss</string>\r\n  <string>HH" +
            ":mm:ss.fff</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection DateTimeFormats {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[ResourceStringLoader.GetString(64896)]));
            }
            set {
                this[ResourceStringLoader.GetString(64912)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public decimal MaxBinarySize {
            get {
                return ((decimal)(this[ResourceStringLoader.GetString(64928)]));
            }
            set {
                this[ResourceStringLoader.GetString(64950)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LimitBinarySize {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64580)]));
            }
            set {
                this[ResourceStringLoader.GetString(64596)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReplaceNullTextToNullValue {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64612)]));
            }
            set {
                this[ResourceStringLoader.GetString(64633)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TrimGridValues {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64530)]));
            }
            set {
                this[ResourceStringLoader.GetString(64547)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseValuesInsteadOfUnionALL {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64560)]));
            }
            set {
                this[ResourceStringLoader.GetString(64725)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool HaveTempTableForScriptResults {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64750)]));
            }
            set {
                this[ResourceStringLoader.GetString(64652)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AddColumnNamesToSelect {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(64674)]));
            }
            set {
                this[ResourceStringLoader.GetString(64699)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseCultureInvariantFormat {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(65360)]));
            }
            set {
                this[ResourceStringLoader.GetString(65386)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExcludeTemporalColumns {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(65292)]));
            }
            set {
                this[ResourceStringLoader.GetString(65317)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ScriptCellsToCSVOption {
            get {
                return ((int)(this[ResourceStringLoader.GetString(65330)]));
            }
            set {
                this[ResourceStringLoader.GetString(65483)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<table border=\"1\">")]
        public string GridPrefix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65504)]));
            }
            set {
                this[ResourceStringLoader.GetString(65525)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("</table>")]
        public string GridSuffix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65534)]));
            }
            set {
                this[ResourceStringLoader.GetString(65411)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<tr>")]
        public string HeaderRowPrefix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65428)]));
            }
            set {
                this[ResourceStringLoader.GetString(65444)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("</tr>")]
        public string HeaderRowSuffix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65460)]));
            }
            set {
                this[ResourceStringLoader.GetString(65092)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<th>")]
        public string HeaderCellPrefix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65108)]));
            }
            set {
                this[ResourceStringLoader.GetString(65127)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("</th>")]
        public string HeaderCellSuffix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65142)]));
            }
            set {
                this[ResourceStringLoader.GetString(65025)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<tr>")]
        public string DataRowPrefix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65040)]));
            }
            set {
                this[ResourceStringLoader.GetString(65062)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("</tr>")]
        public string DataRowSuffix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65076)]));
            }
            set {
                this[ResourceStringLoader.GetString(65082)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<td>")]
        public string DataCellPrefix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65224)]));
            }
            set {
                this[ResourceStringLoader.GetString(65241)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("</td>")]
        public string DataCellSuffix {
            get {
                return ((string)(this[ResourceStringLoader.GetString(65262)]));
            }
            set {
                this[ResourceStringLoader.GetString(65279)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ScriptCellsToCSVWithIn {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(65164)]));
            }
            set {
                this[ResourceStringLoader.GetString(65189)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ScriptColumnNamesForRowCSV {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(65202)]));
            }
            set {
                this[ResourceStringLoader.GetString(63831)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AddTruncate {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(63848)]));
            }
            set {
                this[ResourceStringLoader.GetString(63868)] = value;
            }
        }

        private static InsertStatementsSettings defaultInstance = ((InsertStatementsSettings)(global::System.Configuration.SettingsBase.Synchronized(new InsertStatementsSettings())));
    }
}
