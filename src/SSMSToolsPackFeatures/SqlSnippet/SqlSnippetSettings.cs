/*
 * Holds the snippet feature's per-user settings in one shared, synchronized
 * ApplicationSettingsBase instance that callers reach through GetInstance. Each property reads or
 * writes the base indexer under a key looked up in StringTable on every access. The base class
 * returns the user's stored value if there is one, and otherwise the DefaultSettingValue XML on
 * the property. The four StringCollection settings hold default lists of shortcuts, case flags,
 * cursor offsets and snippet bodies as separate collections, and nothing here links them. Values
 * written through the properties stay in memory until Save on the base class persists them.
 */
namespace SSMSToolsPackFeatures.SqlSnippet {
    /// <summary>
    /// Internal sealed settings class, usable only inside this assembly. The UserScoped attribute
    /// on each property makes every value writable and stored per user rather than per application.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed class SqlSnippetSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once during type initialization and wrapped by SettingsBase.Synchronized, so
        /// access through it is serialized across threads. Every caller of GetInstance shares this
        /// object, so a change made by one caller is seen by all of them.
        /// </summary>
        private static SqlSnippetSettings defaultInstance = ((SqlSnippetSettings)(global::System.Configuration.SettingsBase.Synchronized(new SqlSnippetSettings())));
        
        /// <summary>
        /// Returns the shared wrapper instead of building a new object. Calling new
        /// SqlSnippetSettings() directly would give an unsynchronized instance with its own
        /// separate in-memory values.
        /// </summary>
        public static SqlSnippetSettings GetInstance() {
            return defaultInstance;
        }
        
        /// <summary>
        /// The indexer returns object, so the getter's cast to bool depends on the setting being
        /// typed bool, which this property declaration supplies.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled {
            get {
                // The key is fetched from StringTable on each read rather than cached, so every
                // access pays for that lookup.
                return ((bool)(this[StringTable.GetString(25762)]));
            }
            set {
                // Assigning changes only the in-memory value; the user's configuration is not
                // written until Save is called.
                this[StringTable.GetString(25786)] = value;
            }
        }
        
        /// <summary>
        /// Integer setting that reads as 0 when no user value is stored. This class applies no
        /// range check, so any int assigned is kept as is.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CompletionKey {
            get {
                return ((int)(this[StringTable.GetString(25778)]));
            }
            set {
                this[StringTable.GetString(25728)] = value;
            }
        }
        
        /// <summary>
        /// The default is an XML-serialized string array that the settings system turns into a
        /// StringCollection when first read. Index 5 holds SST. The shortcut EX appears twice, at
        /// indexes 26 and 30, so StringCollection.IndexOf("EX") returns 26.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2" +
            "001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>SS" +
            "F</string>\r\n  <string>RWN</string>\r\n  <string>INS</string>\r\n  <string>UPD</string>\r\n  <" +
            "string>SSC</string>\r\n  <string>SST</string>\r\n  <string>DT</string>\r\n  <string>DE</string" +
            ">\r\n  <string>S</string>\r\n  <string>F</string>\r\n  <string>UP</string>\r\n  <string>IN</str" +
            "ing>\r\n  <string>W</string>\r\n  <string>GB</string>\r\n  <string>OB</string>\r\n  <string>HA<" +
            "/string>\r\n  <string>CR</string>\r\n  <string>CRT</string>\r\n  <string>CRTI</string>\r\n  <st" +
            "ring>CRTU</string>\r\n  <string>CRTV</string>\r\n  <string>CRTT</string>\r\n  <string>CRCI</stri" +
            "ng>\r\n  <string>CRNCI</string>\r\n  <string>CRUNQ</string>\r\n  <string>CRCHK</string>\r\n  <" +
            "string>EX</string>\r\n  <string>NEX</string>\r\n  <string>WTF</string>\r\n  <string>TT</string" +
            ">\r\n  <string>EX</string>\r\n  <string>JO</string>\r\n  <string>RJ</string>\r\n  <string>LJ</st" +
            "ring>\r\n  <string>FJ</string>\r\n  <string>CJ</string>\r\n  <string>OA</string>\r\n  <string" +
            ">CA</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetShortCut {
            get {
                // Returns the collection under the getter's key. Callers receive a
                // StringCollection, not a typed list, so each entry must be handled as a string.
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.GetString(25750)]));
            }
            set {
                this[StringTable.GetString(25699)] = value;
            }
        }
        
        /// <summary>
        /// Each entry is the text "True" rather than a bool value, so callers must parse every
        /// entry themselves. In the default list every entry is "True".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2" +
            "001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>Tr" +
            "ue</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string" +
            ">\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string" +
            ">True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</strin" +
            "g>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string" +
            ">True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</strin" +
            "g>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string" +
            ">True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</strin" +
            "g>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string" +
            ">True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</strin" +
            "g>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string" +
            ">True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</strin" +
            "g>\r\n  <string>True</string>\r\n  <string>True</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetIgnoreCase {
            get {
                // Casts the indexer result to StringCollection the same way the other collection
                // settings do.
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.GetString(25676)]));
            }
            set {
                this[StringTable.GetString(25691)] = value;
            }
        }
        
        /// <summary>
        /// Entries are numeric text, "0" in every default entry, and callers must convert them to
        /// int. No range limit is enforced here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2" +
            "001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>0</" +
            "string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0" +
            "</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string" +
            ">0</string>\r\n  <string>0</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetCursorPosition {
            get {
                // Reading this collection with default values and calling int.Parse on any entry
                // gives 0.
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.GetString(25638)]));
            }
            set {
                this[StringTable.GetString(25609)] = value;
            }
        }
        
        /// <summary>
        /// Snippet bodies are stored as XML text, so &amp;lt;&amp;gt; in the default becomes the
        /// two characters &lt;&gt; after deserialization. Line breaks inside a body are a bare \n,
        /// not \r\n. For example, index 5 holds "SELECT  TOP 10 *\nFROM    ", which ends in spaces
        /// and sits at the same index as SST in the shortcut default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2" +
            "001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>SEL" +
            "ECT  *\nFROM    </string>\r\n  <string>ROW_NUMBER() OVER(PARTITION BY &lt;&gt; ORDER BY" +
            " &lt;&gt; )</string>\r\n  <string>INSERT INTO &lt;&gt;()\nVALUES (&lt;&gt;)</string>\r\n " +
            " <string>UPDATE &lt;&gt;\nSET    &lt;&gt;\nFROM   &lt;&gt;</string>\r\n  <string>SELECT  C" +
            "OUNT(*)\nFROM    </string>\r\n  <string>SELECT  TOP 10 *\nFROM    </string>\r\n  <string>DRO" +
            "P TABLE </string>\r\n  <string>DELETE </string>\r\n  <string>SELECT </string>\r\n  <string>FRO" +
            "M </string>\r\n  <string>UPDATE </string>\r\n  <string>INSERT </string>\r\n  <string>WHERE </s" +
            "tring>\r\n  <string>GROUP BY </string>\r\n  <string>ORDER BY </string>\r\n  <string>HAVING</s" +
            "tring>\r\n  <string>CREATE</string>\r\n  <string>CREATE TABLE \n(\n    \n)</string>\r\n  <strin" +
            "g>CREATE TABLE \n(\n    ID INT IDENTITY(1,1),\n    \n)</string>\r\n  <string>CREATE TABLE \n(" +
            "\n    ID UNIQUEIDENTIFIER,\n    \n)</string>\r\n  <string>DECLARE @tbl TABLE\n(\n    \n)</str" +
            "ing>\r\n  <string>CREATE TABLE #temp\n(\n    \n)</string>\r\n  <string>CREATE CLUSTERED INDEX C" +
            "I_ ON</string>\r\n  <string>CREATE NONCLUSTERED INDEX CI_ ON</string>\r\n  <string>CREATE UN" +
            "IQUE INDEX UNQ_ ON </string>\r\n  <string>ALTER TABLE ... ADD CONSTRAINT CHK_ CHECK </string" +
            ">\r\n  <string>EXISTS </string>\r\n  <string>NOT EXISTS </string>\r\n  <string>WTF???!??!  AAAAA" +
            "ARRRRRRRRRRGGGGGGGGHHHHHHHHHHHHHHHHHHH!!!!!!!!!!!!!!!!!!</string>\r\n  <string>TRUNCATE TABLE" +
            " </string>\r\n  <string>EXECUTE </string>\r\n  <string>JOIN </string>\r\n  <string>RIGHT JOIN" +
            " </string>\r\n  <string>LEFT JOIN</string>\r\n  <string>FULL JOIN</string>\r\n  <string>CROSS J" +
            "OIN </string>\r\n  <string>OUTER APPLY </string>\r\n  <string>CROSS APPLY </string>\r\n</Arr" +
            "ayOfString>")]
        public global::System.Collections.Specialized.StringCollection SqlSnippetText {
            get {
                // Returns the snippet bodies as strings, with the newlines and <> markers kept
                // exactly as they were deserialized.
                return ((global::System.Collections.Specialized.StringCollection)(this[StringTable.GetString(25616)]));
            }
            set {
                this[StringTable.GetString(26593)] = value;
            }
        }
        
        /// <summary>
        /// Single string setting, separate from the four collections. This class does not check the
        /// format of whatever callers store in it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SqlSnippets {
            get {
                // The indexer's object result is cast to string, so a stored value of another type
                // would fail at this cast.
                return ((string)(this[StringTable.GetString(26614)]));
            }
            set {
                this[StringTable.GetString(26570)] = value;
            }
        }
    }
}
