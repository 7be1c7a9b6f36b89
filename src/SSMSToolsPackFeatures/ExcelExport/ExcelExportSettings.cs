/*
 * Strongly typed per-user settings for the Excel export feature, built on ApplicationSettingsBase.
 * Each property reads and writes the entry whose key matches its name through the base indexer,
 * then casts the value to the property type. When no stored user value exists, the
 * DefaultSettingValueAttribute text is converted and returned. One synchronized instance is
 * created when the type initializes and is handed out by GetInstance, so every caller shares the
 * same values. Values written through the setters stay in memory until Save is called on that
 * instance.
 */
namespace SSMSToolsPackFeatures.ExcelExport
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
	internal sealed partial class ExcelExportSettings : global::System.Configuration.ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the settings object so that indexer reads and writes are thread-safe.
		/// </summary>
		private static ExcelExportSettings defaultInstance = ((ExcelExportSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ExcelExportSettings())));
		/// <summary>
		/// Returns the same shared instance on every call; a change made through one caller is
		/// visible to all callers.
		/// </summary>
		public static ExcelExportSettings GetInstance()
		{
			return defaultInstance;
		}

		/// <summary>
		/// User-scoped settings are stored per Windows user and can be written at run time, unlike
		/// application-scoped ones.
		/// </summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool Enabled {
			get {
				// The cast relies on the settings provider having already converted the stored
				// value to bool, based on the property type.
				return ((bool)(this["Enabled"]));
			}
			set {
				this["Enabled"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool ClosePleaseWait {
			get {
				return ((bool)(this["ClosePleaseWait"]));
			}
			set {
				this["ClosePleaseWait"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string LastUsedFolder {
			get {
				return ((string)(this["LastUsedFolder"]));
			}
			set {
				this["LastUsedFolder"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool OpenExportedExcelFiles {
			get {
				return ((bool)(this["OpenExportedExcelFiles"]));
			}
			set {
				this["OpenExportedExcelFiles"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool FastSaveGridResults {
			get {
				return ((bool)(this["FastSaveGridResults"]));
			}
			set {
				this["FastSaveGridResults"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("100000")]
		public int MaxRowsPerExcelFile {
			get {
				return ((int)(this["MaxRowsPerExcelFile"]));
			}
			set {
				this["MaxRowsPerExcelFile"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string FastSaveGridResultsFolder {
			get {
				return ((string)(this["FastSaveGridResultsFolder"]));
			}
			set {
				this["FastSaveGridResultsFolder"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool ExportBinaryData {
			get {
				return ((bool)(this["ExportBinaryData"]));
			}
			set {
				this["ExportBinaryData"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool ReplaceNullWithNullText {
			get {
				return ((bool)(this["ReplaceNullWithNullText"]));
			}
			set {
				this["ReplaceNullWithNullText"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string AllCellsGridPerFileShortcut {
			get {
				return ((string)(this["AllCellsGridPerFileShortcut"]));
			}
			set {
				this["AllCellsGridPerFileShortcut"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string AllCellsGridPerSheetShortcut {
			get {
				return ((string)(this["AllCellsGridPerSheetShortcut"]));
			}
			set {
				this["AllCellsGridPerSheetShortcut"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SelectedCellsGridPerFileShortcut {
			get {
				return ((string)(this["SelectedCellsGridPerFileShortcut"]));
			}
			set {
				this["SelectedCellsGridPerFileShortcut"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SelectedCellsGridPerSheetShortcut {
			get {
				return ((string)(this["SelectedCellsGridPerSheetShortcut"]));
			}
			set {
				this["SelectedCellsGridPerSheetShortcut"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool CreateExcelTable {
			get {
				return ((bool)(this["CreateExcelTable"]));
			}
			set {
				this["CreateExcelTable"] = value;
			}
		}
	}
}
