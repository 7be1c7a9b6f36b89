using System.CodeDom.Compiler;
using System.Configuration;

namespace SSMSToolsPackFeatures.ExcelExport
{
  [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.5.0.0")]
  internal sealed class ExcelExportSettings : ApplicationSettingsBase
  {
    private static ExcelExportSettings defaultInstance = (ExcelExportSettings) System.Configuration.SettingsBase.Synchronized((SettingsBase) new ExcelExportSettings());

    public static ExcelExportSettings Instance()
    {
      return ExcelExportSettings.defaultInstance;
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool Enabled
    {
      get
      {
        return (bool) this[StringTable.fh(46228)];
      }
      set
      {
        this[StringTable.fh(46236)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool ClosePleaseWait
    {
      get
      {
        return (bool) this[StringTable.fh(46244)];
      }
      set
      {
        this[StringTable.fh(46260)] = (object) value;
      }
    }

    [DefaultSettingValue("")]
    [UserScopedSetting]
    public string LastUsedFolder
    {
      get
      {
        return (string) this[StringTable.fh(46276)];
      }
      set
      {
        this[StringTable.fh(46293)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool OpenExportedExcelFiles
    {
      get
      {
        return (bool) this[StringTable.fh(46310)];
      }
      set
      {
        this[StringTable.fh(46335)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool FastSaveGridResults
    {
      get
      {
        return (bool) this[StringTable.fh(46096)];
      }
      set
      {
        this[StringTable.fh(46116)] = (object) value;
      }
    }

    [DefaultSettingValue("100000")]
    [UserScopedSetting]
    public int MaxRowsPerExcelFile
    {
      get
      {
        return (int) this[StringTable.fh(46136)];
      }
      set
      {
        this[StringTable.fh(46156)] = (object) value;
      }
    }

    [DefaultSettingValue("")]
    [UserScopedSetting]
    public string FastSaveGridResultsFolder
    {
      get
      {
        return (string) this[StringTable.fh(46176)];
      }
      set
      {
        this[StringTable.fh(46206)] = (object) value;
      }
    }

    [DefaultSettingValue("True")]
    [UserScopedSetting]
    public bool ExportBinaryData
    {
      get
      {
        return (bool) this[StringTable.fh(46484)];
      }
      set
      {
        this[StringTable.fh(46507)] = (object) value;
      }
    }

    [DefaultSettingValue("False")]
    [UserScopedSetting]
    public bool ReplaceNullWithNullText
    {
      get
      {
        return (bool) this[StringTable.fh(46522)];
      }
      set
      {
        this[StringTable.fh(46546)] = (object) value;
      }
    }

    [DefaultSettingValue("")]
    [UserScopedSetting]
    public string AllCellsGridPerFileShortcut
    {
      get
      {
        return (string) this[StringTable.fh(46570)];
      }
      set
      {
        this[StringTable.fh(46342)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string AllCellsGridPerSheetShortcut
    {
      get
      {
        return (string) this[StringTable.fh(46370)];
      }
      set
      {
        this[StringTable.fh(46397)] = (object) value;
      }
    }

    [DefaultSettingValue("")]
    [UserScopedSetting]
    public string SelectedCellsGridPerFileShortcut
    {
      get
      {
        return (string) this[StringTable.fh(46424)];
      }
      set
      {
        this[StringTable.fh(46463)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string SelectedCellsGridPerSheetShortcut
    {
      get
      {
        return (string) this[StringTable.fh(45726)];
      }
      set
      {
        this[StringTable.fh(45756)] = (object) value;
      }
    }

    [DefaultSettingValue("False")]
    [UserScopedSetting]
    public bool CreateExcelTable
    {
      get
      {
        return (bool) this[StringTable.fh(45794)];
      }
      set
      {
        this[StringTable.fh(45809)] = (object) value;
      }
    }
  }
}
