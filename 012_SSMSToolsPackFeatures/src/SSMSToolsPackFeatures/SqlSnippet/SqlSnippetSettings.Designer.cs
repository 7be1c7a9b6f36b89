namespace SSMSToolsPackFeatures.SqlSnippet {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class SqlSnippetSettings : global::System.Configuration.ApplicationSettingsBase {
		
        private static SqlSnippetSettings defaultInstance = ((SqlSnippetSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SqlSnippetSettings())));
		
        public static SqlSnippetSettings GetDefault() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled {
            get {
                return ((bool)(this[StringTable.fh(17069)]));
            }
            set {
                this[StringTable.fh(17077)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <s" +
            "tring>SSF</string>\r\n  <string>RWN</string>\r\n  <string>INS</string>\r\n  <string" +
            ">UPD</string>\r\n  <string>SSC</string>\r\n  <string>SST</string>\r\n  <string>DT</stri" +
            "ng>\r\n  <string>DE</string>\r\n  <string>S</string>\r\n  <string>F</string>\r\n  <str" +
            "ing>UP</string>\r\n  <string>IN</string>\r\n  <string>W</string>\r\n  <string>GB</str" +
            "ing>\r\n  <string>OB</string>\r\n  <string>HA</string>\r\n  <string>CR</string>\r\n  <" +
            "string>CRT</string>\r\n  <string>CRTI</string>\r\n  <string>CRTU</string>\r\n  <strin" +
            "g>CRTV</string>\r\n  <string>CRTT</string>\r\n  <string>CRCI</string>\r\n  <string>CRN" +
            "CI</string>\r\n  <string>CRUNQ</string>\r\n  <string>CRCHK</string>\r\n  <string>EX</s" +
            "tring>\r\n  <string>NEX</string>\r\n  <string>WTF</string>\r\n  <string>TT</string>\r\n" +
            "  <string>EX</string>\r\n  <string>JO</string>\r\n  <string>RJ</string>\r\n  <string>L" +
            "J</string>\r\n  <string>FJ</string>\r\n  <string>CJ</string>\r\n  <string>OA</string>" +
            "\r\n  <string>CA</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetShortCut {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.fh(17085)]));
            }
            set {
                this[StringTable.fh(17106)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n  <string>True</string>\r\n  <string>True</string>" +
            "\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetIgnoreCase {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.fh(17127)]));
            }
            set {
                this[StringTable.fh(17146)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <s" +
            "tring>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0" +
            "</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r" +
            "\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r" +
            "\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>" +
            "0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r" +
            "\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0<" +
            "/string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  " +
            "<string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</st" +
            "ring>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <st" +
            "ring>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetCursorPosition {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.fh(16909)]));
            }
            set {
                this[StringTable.fh(16932)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CompletionKey {
            get {
                return ((int)(this[StringTable.fh(16963)]));
            }
            set {
                this[StringTable.fh(16973)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3." +
            "org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <s" +
            "tring>SELECT  *\nFROM    </string>\r\n  <string>ROW_NUMBER() OVER(PARTITION BY &lt;&" +
            "gt; ORDER BY &lt;&gt; )</string>\r\n  <string>INSERT INTO &lt;&gt;()\nVALUES (&lt;&gt;)</st" +
            "ring>\r\n  <string>UPDATE &lt;&gt;\nSET    &lt;&gt;\nFROM   &lt;&gt;</string>\r\n  <strin" +
            "g>SELECT  COUNT(*)\nFROM    </string>\r\n  <string>SELECT  TOP 10 *\nFROM    </st" +
            "ring>\r\n  <string>DROP TABLE </string>\r\n  <string>DELETE </string>\r\n  <string>SE" +
            "LECT </string>\r\n  <string>FROM </string>\r\n  <string>UPDATE </string>\r\n  <string>" +
            "INSERT </string>\r\n  <string>WHERE </string>\r\n  <string>GROUP BY </string>\r\n  <st" +
            "ring>ORDER BY </string>\r\n  <string>HAVING</string>\r\n  <string>CREATE</string>\r\n " +
            " <string>CREATE TABLE \n(\n    \n)</string>\r\n  <string>CREATE TABLE \n(\n    ID INT IDENTIT" +
            "Y(1,1),\n    \n)</string>\r\n  <string>CREATE TABLE \n(\n    ID UNIQUEIDENTIFIER,\n    \n)" +
            "</string>\r\n  <string>DECLARE @tbl TABLE\n(\n    \n)</string>\r\n  <string>CREATE TABLE #" +
            "temp\n(\n    \n)</string>\r\n  <string>CREATE CLUSTERED INDEX CI_ ON</string>\r\n  <stri" +
            "ng>CREATE NONCLUSTERED INDEX CI_ ON</string>\r\n  <string>CREATE UNIQUE INDEX UNQ_ O" +
            "N </string>\r\n  <string>ALTER TABLE ... ADD CONSTRAINT CHK_ CHECK </string>\r\n  <st" +
            "ring>EXISTS </string>\r\n  <string>NOT EXISTS </string>\r\n  <string>WTF???!??!  AAA" +
            "AAARRRRRRRRRRGGGGGGGGHHHHHHHHHHHHHHHHHHH!!!!!!!!!!!!!!!!!!</string>\r\n  <string>TRUNCA" +
            "TE TABLE </string>\r\n  <string>EXECUTE </string>\r\n  <string>JOIN </string>\r\n  <str" +
            "ing>RIGHT JOIN </string>\r\n  <string>LEFT JOIN</string>\r\n  <string>FULL JOIN</stri" +
            "ng>\r\n  <string>CROSS JOIN </string>\r\n  <string>OUTER APPLY </string>\r\n  <string>" +
            "CROSS APPLY </string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetText {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.fh(16991)]));
            }
            set {
                this[StringTable.fh(17000)] = value;
            }
        }
    }
}
