using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SSMSToolsPackFeatures.InsertStatements
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class InsertStatementsSettings : ApplicationSettingsBase
    {
        private static InsertStatementsSettings defaultInstance = (InsertStatementsSettings)SettingsBase.Synchronized(new InsertStatementsSettings());

        public static InsertStatementsSettings Current()
        {
            return InsertStatementsSettings.defaultInstance;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AddGO
        {
            get
            {
                return (bool)this["AddGO"];
            }
            set
            {
                this["AddGO"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool WrapInTransaction
        {
            get
            {
                return (bool)this["WrapInTransaction"];
            }
            set
            {
                this["WrapInTransaction"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IncludeIdentityColumns
        {
            get
            {
                return (bool)this["IncludeIdentityColumns"];
            }
            set
            {
                this["IncludeIdentityColumns"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool NotifyClientAfterBatchEnd
        {
            get
            {
                return (bool)this["NotifyClientAfterBatchEnd"];
            }
            set
            {
                this["NotifyClientAfterBatchEnd"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Enabled
        {
            get
            {
                return (bool)this["Enabled"];
            }
            set
            {
                this["Enabled"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ClosePleaseWait
        {
            get
            {
                return (bool)this["ClosePleaseWait"];
            }
            set
            {
                this["ClosePleaseWait"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public ulong BatchSize
        {
            get
            {
                return (ulong)this["BatchSize"];
            }
            set
            {
                this["BatchSize"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Unicode (UTF-8)")]
        public string Encoding
        {
            get
            {
                return (string)this["Encoding"];
            }
            set
            {
                this["Encoding"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("yyyyMMdd HH:mm:ss.fff")]
        public string SelectedDateTimeFormat
        {
            get
            {
                return (string)this["SelectedDateTimeFormat"];
            }
            set
            {
                this["SelectedDateTimeFormat"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.or" +
            "g/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>" +
            "yyyyMMdd HH:mm:ss.fff</string>\r\n  <string>yyyy-MM-dd HH:mm:ss.fff</string>\r\n  <string>" +
            "yyyyMMdd\'T\'HH:mm:ss.fff\'Z\'</string>\r\n  <string>yyyy-MM-dd\'T\'HH:mm:ss.fff\'Z\'</strin" +
            "g>\r\n  <string>yyyy\'.\'MM\'.\'dd HH:mm:ss.fff</string>\r\n  <string>yyyy\'/\'MM\'/\'dd H" +
            "H:mm:ss.fff</string>\r\n  <string>yyyy MMMM</string>\r\n  <string>MM\'/\'dd\'/\'yyyy HH:m" +
            "m:ss.fff</string>\r\n  <string>MM\'.\'dd\'.\'yyyy HH:mm:ss.fff</string>\r\n  <string>MM\'/" +
            "\'dd\'/\'yyyy</string>\r\n  <string>MM\'/\'dd\'/\'yyyy HH:mm</string>\r\n  <string>MM\'/\'dd"+
            "\'/\'yyyy hh:mm tt</string>\r\n  <string>MMMM dd</string>\r\n  <string>dd\'.\'MM\'.\'yyyy " +
            "HH:mm:ss.fff</string>\r\n  <string>dddd, dd MMMM yyyy</string>\r\n  <string>dddd, dd MM" +
            "MM yyyy HH:mm</string>\r\n  <string>dddd, dd MMMM yyyy hh:mm tt</string>\r\n  <string>" +
            "dddd, dd MMMM yyyy H:mm</string>\r\n  <string>dddd, dd MMMM yyyy h:mm tt</string>\r\n " +
            " <string>dddd, dd MMMM yyyy HH:mm:ss</string>\r\n  <string>HH:mm:ss.fff</string>\r\n</A" +
            "rrayOfString>")]
        public StringCollection DateTimeFormats
        {
            get
            {
                return (StringCollection)this["DateTimeFormats"];
            }
            set
            {
                this["DateTimeFormats"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public decimal MaxBinarySize
        {
            get
            {
                return (decimal)this["MaxBinarySize"];
            }
            set
            {
                this["MaxBinarySize"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LimitBinarySize
        {
            get
            {
                return (bool)this["LimitBinarySize"];
            }
            set
            {
                this["LimitBinarySize"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ReplaceNullTextToNullValue
        {
            get
            {
                return (bool)this["ReplaceNullTextToNullValue"];
            }
            set
            {
                this["ReplaceNullTextToNullValue"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool TrimGridValues
        {
            get
            {
                return (bool)this["TrimGridValues"];
            }
            set
            {
                this["TrimGridValues"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseValuesInsteadOfUnionALL
        {
            get
            {
                return (bool)this["UseValuesInsteadOfUnionALL"];
            }
            set
            {
                this["UseValuesInsteadOfUnionALL"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool HaveTempTableForScriptResults
        {
            get
            {
                return (bool)this["HaveTempTableForScriptResults"];
            }
            set
            {
                this["HaveTempTableForScriptResults"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AddColumnNamesToSelect
        {
            get
            {
                return (bool)this["AddColumnNamesToSelect"];
            }
            set
            {
                this["AddColumnNamesToSelect"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseCultureInvariantFormat
        {
            get
            {
                return (bool)this["UseCultureInvariantFormat"];
            }
            set
            {
                this["UseCultureInvariantFormat"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExcludeTemporalColumns
        {
            get
            {
                return (bool)this["ExcludeTemporalColumns"];
            }
            set
            {
                this["ExcludeTemporalColumns"] = (object)value;
            }
        }

        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public int ScriptCellsToCSVOption
        {
            get
            {
                return (int)this["ScriptCellsToCSVOption"];
            }
            set
            {
                this["ScriptCellsToCSVOption"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("<table border=\"1\">")]
        public string GridPrefix
        {
            get
            {
                return (string)this["GridPrefix"];
            }
            set
            {
                this["GridPrefix"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("</table>")]
        public string GridSuffix
        {
            get
            {
                return (string)this["GridSuffix"];
            }
            set
            {
                this["GridSuffix"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("<tr>")]
        public string HeaderRowPrefix
        {
            get
            {
                return (string)this["HeaderRowPrefix"];
            }
            set
            {
                this["HeaderRowPrefix"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("</tr>")]
        public string HeaderRowSuffix
        {
            get
            {
                return (string)this["HeaderRowSuffix"];
            }
            set
            {
                this["HeaderRowSuffix"] = (object)value;
            }
        }

        [DefaultSettingValue("<th>")]
        [UserScopedSetting]
        public string HeaderCellPrefix
        {
            get
            {
                return (string)this["HeaderCellPrefix"];
            }
            set
            {
                this["HeaderCellPrefix"] = (object)value;
            }
        }

        [DefaultSettingValue("</th>")]
        [UserScopedSetting]
        public string HeaderCellSuffix
        {
            get
            {
                return (string)this["HeaderCellSuffix"];
            }
            set
            {
                this["HeaderCellSuffix"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("<tr>")]
        public string DataRowPrefix
        {
            get
            {
                return (string)this["DataRowPrefix"];
            }
            set
            {
                this["DataRowPrefix"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("</tr>")]
        public string DataRowSuffix
        {
            get
            {
                return (string)this["DataRowSuffix"];
            }
            set
            {
                this["DataRowSuffix"] = (object)value;
            }
        }

        [DefaultSettingValue("<td>")]
        [UserScopedSetting]
        public string DataCellPrefix
        {
            get
            {
                return (string)this["DataCellPrefix"];
            }
            set
            {
                this["DataCellPrefix"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("</td>")]
        public string DataCellSuffix
        {
            get
            {
                return (string)this["DataCellSuffix"];
            }
            set
            {
                this["DataCellSuffix"] = (object)value;
            }
        }

        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool ScriptCellsToCSVWithIn
        {
            get
            {
                return (bool)this["ScriptCellsToCSVWithIn"];
            }
            set
            {
                this["ScriptCellsToCSVWithIn"] = (object)value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ScriptColumnNamesForRowCSV
        {
            get
            {
                return (bool)this["ScriptColumnNamesForRowCSV"];
            }
            set
            {
                this["ScriptColumnNamesForRowCSV"] = (object)value;
            }
        }

        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool AddTruncate
        {
            get
            {
                return (bool)this["AddTruncate"];
            }
            set
            {
                this["AddTruncate"] = (object)value;
            }
        }
    }
}
