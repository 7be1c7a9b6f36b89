using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.Configuration;

namespace SSMSToolsPackFeatures.SqlSnippet
{
   [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
   internal sealed class SqlSnippetSettings : ApplicationSettingsBase
   {
      private static SqlSnippetSettings defaultInstance = (SqlSnippetSettings)SettingsBase.Synchronized(new SqlSnippetSettings());

      public static SqlSnippetSettings GetInstance()
      {
         return defaultInstance;
      }

      public SqlSnippetSettings()
      {
      }

      [UserScopedSetting]
      [DefaultSettingValue("True")]
      public bool Enabled
      {
         get
         {
            return (bool)this[StringTable.Get(14968)];
         }
         set
         {
            this[StringTable.Get(14976)] = value;
         }
      }

      [UserScopedSetting]
      [DefaultSettingValue("0")]
      public int CompletionKey
      {
         get
         {
            return (int)this[StringTable.Get(14984)];
         }
         set
         {
            this[StringTable.Get(15002)] = value;
         }
      }

      [UserScopedSetting]
      [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>SSF</string>\r\n  <string>RWN</string>\r\n  <string>INS</string>\r\n  <string>UPD</string>\r\n  <string>SSC</string>\r\n  <string>SST</string>\r\n  <string>DT</string>\r\n  <string>DE</string>\r\n  <string>S</string>\r\n  <string>F</string>\r\n  <string>UP</string>\r\n  <string>IN</string>\r\n  <string>W</string>\r\n  <string>GB</string>\r\n  <string>OB</string>\r\n  <string>HA</string>\r\n  <string>CR</string>\r\n  <string>CRT</string>\r\n  <string>CRTI</string>\r\n  <string>CRTU</string>\r\n  <string>CRTV</string>\r\n  <string>CRTT</string>\r\n  <string>CRCI</string>\r\n  <string>CRNCI</string>\r\n  <string>CRUNQ</string>\r\n  <string>CRCHK</string>\r\n  <string>EX</string>\r\n  <string>NEX</string>\r\n  <string>WTF</string>\r\n  <string>TT</string>\r\n  <string>EX</string>\r\n  <string>JO</string>\r\n  <string>RJ</string>\r\n  <string>LJ</string>\r\n  <string>FJ</string>\r\n  <string>CJ</string>\r\n  <string>OA</string>\r\n  <string>CA</string>\r\n</ArrayOfString>")]
      public StringCollection SqlSnippetShortCut
      {
         get
         {
            return (StringCollection)this[StringTable.Get(15020)];
         }
         set
         {
            this[StringTable.Get(15033)] = value;
         }
      }

      [UserScopedSetting]
      [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n  <string>True</string>\r\n</ArrayOfString>")]
      public StringCollection SqlSnippetIgnoreCase
      {
         get
         {
            return (StringCollection)this[StringTable.Get(15062)];
         }
         set
         {
            this[StringTable.Get(15073)] = value;
         }
      }

      [UserScopedSetting]
      [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n</ArrayOfString>")]
      public StringCollection SqlSnippetCursorPosition
      {
         get
         {
            return (StringCollection)this[StringTable.Get(15100)];
         }
         set
         {
            this[StringTable.Get(15123)] = value;
         }
      }

      [UserScopedSetting]
      [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>SELECT  *\nFROM    </string>\r\n  <string>ROW_NUMBER() OVER(PARTITION BY &lt;&gt; ORDER BY &lt;&gt; )</string>\r\n  <string>INSERT INTO &lt;&gt;()\nVALUES (&lt;&gt;)</string>\r\n  <string>UPDATE &lt;&gt;\nSET    &lt;&gt;\nFROM   &lt;&gt;</string>\r\n  <string>SELECT  COUNT(*)\nFROM    </string>\r\n  <string>SELECT  TOP 10 *\nFROM    </string>\r\n  <string>DROP TABLE </string>\r\n  <string>DELETE </string>\r\n  <string>SELECT </string>\r\n  <string>FROM </string>\r\n  <string>UPDATE </string>\r\n  <string>INSERT </string>\r\n  <string>WHERE </string>\r\n  <string>GROUP BY </string>\r\n  <string>ORDER BY </string>\r\n  <string>HAVING</string>\r\n  <string>CREATE</string>\r\n  <string>CREATE TABLE \n(\n    \n)</string>\r\n  <string>CREATE TABLE \n(\n    ID INT IDENTITY(1,1),\n    \n)</string>\r\n  <string>CREATE TABLE \n(\n    ID UNIQUEIDENTIFIER,\n    \n)</string>\r\n  <string>DECLARE @tbl TABLE\n(\n    \n)</string>\r\n  <string>CREATE TABLE #temp\n(\n    \n)</string>\r\n  <string>CREATE CLUSTERED INDEX CI_ ON</string>\r\n  <string>CREATE NONCLUSTERED INDEX CI_ ON</string>\r\n  <string>CREATE UNIQUE INDEX UNQ_ ON </string>\r\n  <string>ALTER TABLE ... ADD CONSTRAINT CHK_ CHECK </string>\r\n  <string>EXISTS </string>\r\n  <string>NOT EXISTS </string>\r\n  <string>WTF???!??!  AAAAAARRRRRRRRRRGGGGGGGGHHHHHHHHHHHHHHHHHHH!!!!!!!!!!!!!!!!!!</string>\r\n  <string>TRUNCATE TABLE </string>\r\n  <string>EXECUTE </string>\r\n  <string>JOIN </string>\r\n  <string>RIGHT JOIN </string>\r\n  <string>LEFT JOIN</string>\r\n  <string>FULL JOIN</string>\r\n  <string>CROSS JOIN </string>\r\n  <string>OUTER APPLY </string>\r\n  <string>CROSS APPLY </string>\r\n</ArrayOfString>")]
      public StringCollection SqlSnippetText
      {
         get
         {
            return (StringCollection)this[StringTable.Get(15146)];
         }
         set
         {
            this[StringTable.Get(15163)] = value;
         }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string SqlSnippets
      {
         get
         {
            return (string)this[StringTable.Get(15180)];
         }
         set
         {
            this[StringTable.Get(15184)] = value;
         }
      }
   }
}
