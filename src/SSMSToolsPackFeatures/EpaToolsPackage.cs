/*
 * Registers one menu command that runs an analysis and, when an extra menu bar exists, a settings
 * button plus a second attachment of that command under a popup there. Settings are read from
 * EPACustomSettings.Default(), whose Enabled flag gates every analysis run.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

[ComVisible(false)]
public partial class EpaToolsPackage : PackageBase
{
	private CommandHost commandHost;

	private void AddCommands()
	{
		CommandControl command;
		CommandBar bar;
		command = base.Owner.Menus.Commands.AddMenuCommand((vsCommandControlType)IntConstants.Value(4), StringTable.Get(6526), StringTable.Get(5767), StringTable.Get(5777), 0, "", (vsCommandStyle)IntConstants.Value(4));
		command.AddClickHandler(new CommandControl.ClickHandler(this.RunAnalysis));
		command.AttachTo(base.Owner.Menus.MainBar);
		// The context-bar copy is inserted but switched off, so it shows without responding.
		command.InsertInto(base.Owner.Menus.ContextBar, IntConstants.Value(4), true).Enabled = false;
		// Without the extra bar, neither the settings button nor the popup attachment is created.
		if (base.Owner.Menus.ExtraBar != null)
		{
			bar = base.Owner.Menus.Commands.FindPopup(base.Owner.Menus.ExtraBar, StringTable.Get(5815)).CommandBar;
			CommandControl settingsCommand;
			settingsCommand = base.Owner.Menus.Commands.AddButton((vsCommandControlType)IntConstants.Value(4), StringTable.Get(5839), StringTable.Get(5849), StringTable.Get(5861), IntConstants.Value(28), "");
			settingsCommand.AttachTo(bar);
			settingsCommand.AddClickHandler(new CommandControl.ClickHandler(this.ShowSettings));
			command.AttachTo(bar);
		}
	}

	public override ApplicationSettingsBase Settings
	{
		get
		{
			return SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default();
		}
	}

	private bool ShowSettings()
	{
		bool result;
		EpaSettingsForm dialog;
		// The dialog gets RunAnalysis so it can start a run itself.
		dialog = new EpaSettingsForm(new CommandControl.ClickHandler(this.RunAnalysis));
		try
		{
			dialog.ShowDialog();
		}
		finally
		{
			if (dialog != null)
			{
				dialog.Dispose();
			}
		}
		// Returns true however the dialog was closed.
		result = true;
		return result;
	}

	private bool RunAnalysis()
	{
		bool result;
		EpaRunner runner;
		// Returns false without creating a runner when analysis is disabled.
		if (!SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().Enabled)
		{
			MessageBox.Show(ServiceLocator.OwnerWindow, StringTable.Get(5637), StringTable.Get(5668), MessageBoxButtons.OK, (MessageBoxIcon)IntConstants.Value(49));
			result = false;
		}
		else
		{
			runner = this.CreateRunner();
			// A null runner still returns true, the same as a completed run.
			if (runner == null)
			{
				result = true;
			}
			else
			{
				runner.Run();
				result = true;
			}
		}
		return result;
	}
}
