/*
 * Returns the shared, synchronized settings instance as the module's active settings, and sets one
 * context entry on it when the type first initializes.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using SSMSToolsPackFeatures.RunScriptOnMultipleTargets;

[ComVisible(false)]
public class ScriptFeatureModule : Quadruple
{
    static ScriptFeatureModule()
    {
        RunScriptOnMultipleTargetsSettings.GetDefault().Context[StringTable.fh(47173)] = StringTable.fh(47183);
    }

    public override ApplicationSettingsBase ActiveSettings
    {
        get
        {
            return RunScriptOnMultipleTargetsSettings.GetDefault();
        }
    }
}
