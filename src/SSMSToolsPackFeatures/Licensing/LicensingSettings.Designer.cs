using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SSMSToolsPackFeatures.Licensing
{
	[CompilerGenerated]
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
	internal sealed class LicensingSettings : ApplicationSettingsBase
	{
		private static LicensingSettings defaultInstance = (LicensingSettings)SettingsBase.Synchronized(new LicensingSettings());

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowAtStartup
		{
			get
			{
				return (bool)this["ShowAtStartup"];
			}
			set
			{
				this["ShowAtStartup"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		[DebuggerNonUserCode]
		public long LicenseExpiredLastShown
		{
			get
			{
				return (long)this["LicenseExpiredLastShown"];
			}
			set
			{
				this["LicenseExpiredLastShown"] = value;
			}
		}

		public static LicensingSettings GetInstance() => defaultInstance;
	}
}
