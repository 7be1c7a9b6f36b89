/*
 * Exposes a shared settings singleton as this page's active settings, stamps its context with an
 * edition value, and gates a data extraction on the singleton's enabled flag before handing off to
 * a project host.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlEPA;
using SSMSToolsPackProductivityPack;

[ComVisible(false)]
public partial class SqlEpaSettings : Quad
{
	private ProviderBase provider;

	/// <summary>
	/// Runs once per type, before first use, so the edition key is present whenever settings are
	/// read through this class.
	/// </summary>
	static SqlEpaSettings()
	{
		EPACustomSettings.GetInstance().Context["SSMSTools:PackEdition"] = "C13";
	}

	public override ApplicationSettingsBase ActiveSettings
	{
		get { return EPACustomSettings.GetInstance(); }
	}

	private bool ExtractDataSimple()
	{
		if (!EPACustomSettings.GetInstance().Enabled)
		{
			MessageBox.Show(Dyad.MainWindow, Resources.StrNotLicensedFeature, "SSMSTools Productivity Pack", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The caller gets false only when the feature is disabled.
			return false;
		}
		PlanNodeViewBuilder projHost = GetSSMSToolsProject();
		// A missing project host counts as nothing to do, so the result is still true.
		if (projHost == null) return true;
		projHost.ExtractDataSimple();
		return true;
	}
}
