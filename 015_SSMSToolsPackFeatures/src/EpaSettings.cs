/*
 * Shows the EPA view only when EPACustomSettings.Default.Enabled is set, otherwise warning the
 * user and returning false. Settings exposes that same shared object.
 */
#region

using SSMSToolsPackBase;
using SSMSToolsPackFeatures.SqlEPA;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

[ComVisible(false)]
public class EpaSettings : Quadruple
{
  private GroupingBase _grouping;

  static EpaSettings()
  {
    // Runs once, before EpaSettings is first used, so the shared settings context already holds
    // this entry.
    EPACustomSettings.Default.Context[(object) "SSMSToolsPackFeatures"] = (object) "EPAController.ShowEPA";
  }

  public override ApplicationSettingsBase Settings
  {
    get => (ApplicationSettingsBase) EPACustomSettings.Default;
  }

  private bool ShowEPAController()
  {
    if (!EPACustomSettings.Default.Enabled)
    {
      MessageBox.Show(Twosome.OwnerWindow, Strings.EPAResourcesNotAvailableNotifyText, "SSMS Tools Pack", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }
    SettingsView settingsView = this.GetController();
    // Having no view still returns true, so only the disabled case returns false.
    if (settingsView == null)
      return true;
    settingsView.ShowEPA();
    return true;
  }
}
