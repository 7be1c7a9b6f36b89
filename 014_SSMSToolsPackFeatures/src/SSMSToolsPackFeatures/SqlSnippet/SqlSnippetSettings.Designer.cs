namespace SSMSToolsPackFeatures.SqlSnippet {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed class SqlSnippetSettings : global::System.Configuration.ApplicationSettingsBase {
        public static SqlSnippetSettings Default() {
            return defaultInstance;
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled {
            get {
                return ((bool)(this[ResourceStringLoader.GetString(3102)]));
            }
            set {
                this[ResourceStringLoader.GetString(3110)] = ((bool)(value));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CompletionKey {
            get {
                return ((int)(this[ResourceStringLoader.GetString(3118)]));
            }
            set {
                this[ResourceStringLoader.GetString(3132)] = ((int)(value));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w" +
            "3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <" +
            "string>SSF</string>\r\n  <string>RWN</string>\r\n  <string>INS</string>\r\n  <string>" +
            "UPD</string>\r\n  <string>SSC</string>\r\n  <string>SST</string>\r\n  <string>DT</str" +
            "ing>\r\n  <string>DE</string>\r\n  <string>S</string>\r\n  <string>F</string>\r\n  <str" +
            "ing>UP</string>\r\n  <string>IN</string>\r\n  <string>W</string>\r\n  <string>GB</stri" +
            "ng>\r\n  <string>OB</string>\r\n  <string>HA</string>\r\n  <string>CR</string>\r\n  <st" +
            "ring>CRT</string>\r\n  <string>CRTI</string>\r\n  <string>CRTU</string>\r\n  <string>C" +
            "RTV</string>\r\n  <string>CRTT</string>\r\n  <string>CRCI</string>\r\n  <string>CRNCI</" +
            "string>\r\n  <string>CRUNQ</string>\r\n  <string>CRCHK</string>\r\n  <string>EX</string" +
            ">\r\n  <string>NEX</string>\r\n  <string>WTF</string>\r\n  <string>TT</string>\r\n  <stri" +
            "ng>EX</string>\r\n  <string>JO</string>\r\n  <string>RJ</string>\r\n  <string>LJ</strin" +
            "g>\r\n  <string>FJ</string>\r\n  <string>CJ</string>\r\n  <string>OA</string>\r\n  <stri" +
            "ng>CA</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetShortCut {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[ResourceStringLoader.GetString(3266)]));
            }
            set {
                this[ResourceStringLoader.GetString(3295)] = ((global::System.Collections.Specialized.StringCollection)(value));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w" +
            "3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <" +
            "string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <strin" +
            "g>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True<" +
            "/string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</str" +
            "ing>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r" +
            "\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <st" +
            "ring>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>T" +
            "rue</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</s" +
            "tring>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r" +
            "\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <str" +
            "ing>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>Tr" +
            "ue</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</st" +
            "ring>\r\n  <string>True</string>\r\n  <string>True</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetIgnoreCase {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[ResourceStringLoader.GetString(3304)]));
            }
            set {
                this[ResourceStringLoader.GetString(3207)] = ((global::System.Collections.Specialized.StringCollection)(value));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w" +
            "3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <" +
            "string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</strin" +
            "g>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>" +
            "0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <" +
            "string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</strin" +
            "g>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0" +
            "</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <s" +
            "tring>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>" +
            "\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</" +
            "string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <stri" +
            "ng>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n " +
            " <string>0</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetCursorPosition {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[ResourceStringLoader.GetString(3218)]));
            }
            set {
                this[ResourceStringLoader.GetString(3253)] = ((global::System.Collections.Specialized.StringCollection)(value));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w" +
            "3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <" +
            "string>SELECT  *\nFROM    </string>\r\n  <string>ROW_NUMBER() OVER(PARTITION BY &lt;" +
            "&gt; ORDER BY &lt;&gt; )</string>\r\n  <string>INSERT INTO &lt;&gt;()\nVALUES (&lt;&gt" +
            ";)</string>\r\n  <string>UPDATE &lt;&gt;\nSET    &lt;&gt;\nFROM   &lt;&gt;</string" +
            ">\r\n  <string>SELECT  COUNT(*)\nFROM    </string>\r\n  <string>SELECT  TOP 10 *\nFR" +
            "OM    </string>\r\n  <string>DROP TABLE </string>\r\n  <string>DELETE </string>\r\n  <" +
            "string>SELECT </string>\r\n  <string>FROM </string>\r\n  <string>UPDATE </string>\r\n  <" +
            "string>INSERT </string>\r\n  <string>WHERE </string>\r\n  <string>GROUP BY </string>\r" +
            "\n  <string>ORDER BY </string>\r\n  <string>HAVING</string>\r\n  <string>CREATE</string" +
            ">\r\n  <string>CREATE TABLE \n(\n    \n)</string>\r\n  <string>CREATE TABLE \n(\n    ID IN" +
            "T IDENTITY(1,1),\n    \n)</string>\r\n  <string>CREATE TABLE \n(\n    ID UNIQUEIDENTIFIER," +
            "\n    \n)</string>\r\n  <string>DECLARE @tbl TABLE\n(\n    \n)</string>\r\n  <string>CREAT" +
            "E TABLE #temp\n(\n    \n)</string>\r\n  <string>CREATE CLUSTERED INDEX CI_ ON</string>\r\n  " +
            "<string>CREATE NONCLUSTERED INDEX CI_ ON</string>\r\n  <string>CREATE UNIQUE INDEX UNQ" +
            "_ ON </string>\r\n  <string>ALTER TABLE ... ADD CONSTRAINT CHK_ CHECK </string>\r\n  <st" +
            "ring>EXISTS </string>\r\n  <string>NOT EXISTS </string>\r\n  <string>WTF???!??!  AAAAAARR" +
            "RRRRRRRRGGGGGGGGHHHHHHHHHHHHHHHHHHH!!!!!!!!!!!!!!!!!!</string>\r\n  <string>TRUNCATE TABL" +
            "E </string>\r\n  <string>EXECUTE </string>\r\n  <string>JOIN </string>\r\n  <string>RIGHT" +
            " JOIN </string>\r\n  <string>LEFT JOIN</string>\r\n  <string>FULL JOIN</string>\r\n  <str" +
            "ing>CROSS JOIN </string>\r\n  <string>OUTER APPLY </string>\r\n  <string>CROSS APPLY </st" +
            "ring>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetText {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this[ResourceStringLoader.GetString(3916)]));
            }
            set {
                this[ResourceStringLoader.GetString(3933)] = ((global::System.Collections.Specialized.StringCollection)(value));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlSnippets {
            get {
                return ((string)(this[ResourceStringLoader.GetString(3938)]));
            }
            set {
                this[ResourceStringLoader.GetString(3958)] = ((string)(value));
            }
        }

        private static SqlSnippetSettings defaultInstance = ((SqlSnippetSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SqlSnippetSettings())));
    }
}
