using System.CodeDom.Compiler;
using System.Configuration;

namespace SSMSToolsPackFeatures.ExcelExport
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class ExcelExportSettings : ApplicationSettingsBase
    {
      private static ExcelExportSettings defaultInstance = (ExcelExportSettings) SettingsBase.Synchronized((SettingsBase) new ExcelExportSettings());

      public static ExcelExportSettings GetInstance()
      {
        return ExcelExportSettings.defaultInstance;
      }

      [UserScopedSetting]
      [DefaultSettingValue("True")]
      public bool Enabled
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(65691)];
        }
        set
        {
          this[ResourceStringLoader.GetString(65699)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("True")]
      public bool ClosePleaseWait
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(65707)];
        }
        set
        {
          this[ResourceStringLoader.GetString(65723)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string LastUsedFolder
      {
        get
        {
          return (string) this[ResourceStringLoader.GetString(66379)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66392)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("True")]
      public bool OpenExportedExcelFiles
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(66409)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66310)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("False")]
      public bool FastSaveGridResults
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(66335)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66347)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("100000")]
      public int MaxRowsPerExcelFile
      {
        get
        {
          return (int) this[ResourceStringLoader.GetString(66503)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66515)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string FastSaveGridResultsFolder
      {
        get
        {
          return (string) this[ResourceStringLoader.GetString(66543)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66433)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("True")]
      public bool ExportBinaryData
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(66459)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66474)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("False")]
      public bool ReplaceNullWithNullText
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(66117)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66141)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string AllCellsGridPerFileShortcut
      {
        get
        {
          return (string) this[ResourceStringLoader.GetString(66165)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66057)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string AllCellsGridPerSheetShortcut
      {
        get
        {
          return (string) this[ResourceStringLoader.GetString(66093)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66240)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string SelectedCellsGridPerFileShortcut
      {
        get
        {
          return (string) this[ResourceStringLoader.GetString(66279)];
        }
        set
        {
          this[ResourceStringLoader.GetString(66182)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("")]
      public string SelectedCellsGridPerSheetShortcut
      {
        get
        {
          return (string) this[ResourceStringLoader.GetString(66209)];
        }
        set
        {
          this[ResourceStringLoader.GetString(68931)] = (object) value;
        }
      }

      [UserScopedSetting]
      [DefaultSettingValue("False")]
      public bool CreateExcelTable
      {
        get
        {
          return (bool) this[ResourceStringLoader.GetString(68973)];
        }
        set
        {
          this[ResourceStringLoader.GetString(68988)] = (object) value;
        }
      }
    }
}
