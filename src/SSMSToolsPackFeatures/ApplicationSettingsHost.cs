/*
 * Points the settings host at the shared multi-target settings instance, after first tagging that
 * instance's context with one resource-string key and value.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

[ComVisible(false)]
public partial class ApplicationSettingsHost : SettingsSerializer
{
    /// <summary>
    /// Runs once, before the Settings getter can first return the instance.
    /// </summary>
    static ApplicationSettingsHost()
    {
        RunScriptOnMultipleTargetsSettings.GetInstance().Context[ResourceStringLoader.GetString(45524)] = ResourceStringLoader.GetString(45534);
    }

    public override ApplicationSettingsBase Settings
    {
        get
        {
            return RunScriptOnMultipleTargetsSettings.GetInstance();
        }
    }
}
