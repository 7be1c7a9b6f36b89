using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace SSMSToolsPackB.Properties;

[CompilerGenerated]
[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
internal sealed class Settings : ApplicationSettingsBase
{
	private static Settings defaultInstance = (Settings)SettingsBase.Synchronized((SettingsBase)new Settings());

	public static Settings GetInstance()
	{
		return defaultInstance;
	}

	[DefaultSettingValue("https://webservice.example/service.asmx")]
	[ApplicationScopedSetting]
	[SpecialSetting(SpecialSetting.WebServiceUrl)]
	public string SSMSToolsPackB_SSMSToolsPackWebService_SsmsToolsPackService => (string)this["SSMSToolsPackB_SSMSToolsPackWebService_SsmsToolsPackService"];
}
