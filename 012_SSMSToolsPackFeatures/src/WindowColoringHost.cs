/*
 * Keeps per-server coloring rules for SSMS windows and reapplies coloring when they change. Rules
 * are rebuilt from parallel lists in WindowColoringSettings, keyed by upper-cased server name in
 * beforeAfterStatesCollection, and then ApplyColoring runs. The rules are loaded during background
 * initialization, after window tracking is set up, and again whenever the options dialog closes
 * with OK. Coloring is also reapplied after each command that OnCommandExecuted receives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.WindowColoring;

[ComVisible(false)]
public partial class WindowColoringHost : PackageBase
{
	private delegate void ControlCallback(Control ctrl);

	/// <summary>
	/// Keyed by upper-cased server name, so lookups ignore case, and a second name differing only
	/// in case would make Add throw.
	/// </summary>
	SortedList<string, ColoringRule> beforeAfterStatesCollection;

	/// <summary>
	/// Reapplies coloring after any executed command, regardless of its guid or id.
	/// </summary>
	private void OnCommandExecuted(string guid, int id, ref object customIn, ref object customOut)
	{
		ApplyColoring(null);
	}

	private void OnBackgroundInitialize(object sender, DoWorkEventArgs args)
	{
		SetupWindowTracking();
		SetColoringConfigValues();
	}

	//Configuration stuff
	public override ApplicationSettingsBase Settings
	{
		get {
			// Exposes the coloring settings so the base class works against them.
			return WindowColoringSettings.Default;
		}
	}

	/// <summary>
	/// Rebuilds all rules from scratch; the settings lists are parallel, so index i of each list
	/// describes the same server.
	/// </summary>
	private void SetColoringConfigValues()
	{
		beforeAfterStatesCollection.Clear();
		Random rnd = new Random(DateTime.Now.Millisecond);
		int pos = 0;
		for (int i = 0; i < WindowColoringSettings.Default.ServerName.Count; i++)
		{
			string serverName = WindowColoringSettings.Default.ServerName[i];
			// For example, with names "srv" and "SRV", the second becomes "*--duplicate--0--*SRV",
			// and pos keeps later duplicates distinct.
			if (beforeAfterStatesCollection.ContainsKey(serverName.ToUpper()))
			{//fail silently.  User probably accidentally didn't change the name of new strip
				serverName = string.Format("*--duplicate--{0}--*{1}", pos, serverName);
				pos++;
			}

			// Pads any shorter list with a default so index i exists before it is read below.
			if (WindowColoringSettings.Default.StripIsRegex.Count <= i)
				WindowColoringSettings.Default.StripIsRegex.Add(bool.FalseString);

			if (WindowColoringSettings.Default.ColoringEnabled.Count <= i)
				WindowColoringSettings.Default.ColoringEnabled.Add(bool.TrueString);

			if (WindowColoringSettings.Default.StripDock.Count <= i)
				WindowColoringSettings.Default.StripDock.Add(((int)DockStyle.Top).ToString());

			if (WindowColoringSettings.Default.StripColor.Count <= i)
				WindowColoringSettings.Default.StripColor.Add(Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255)).ToArgb().ToString());

			if (WindowColoringSettings.Default.CustomText.Count <= i)
				WindowColoringSettings.Default.CustomText.Add("");

			if (WindowColoringSettings.Default.CustomTextColor.Count <= i)
				WindowColoringSettings.Default.CustomTextColor.Add(Color.Black.ToArgb().ToString());

			ColoringRule newState = new ColoringRule(
			serverName,
			Convert.ToBoolean(WindowColoringSettings.Default.StripIsRegex[i]),
			Convert.ToBoolean(WindowColoringSettings.Default.ColoringEnabled[i]),
			Convert.ToInt32(WindowColoringSettings.Default.StripDock[i]),
			Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[i])),
			WindowColoringSettings.Default.CustomText[i],
			Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.CustomTextColor[i]))
			);
			beforeAfterStatesCollection.Add(serverName.ToUpper(), newState);
		}

		// Applies the rebuilt rules at once.
		ApplyColoring(null);
	}

	private BorderedLabelPanel FindColoringPanel(Control parent)
	{
		// Scans from the last child, so the panel found is the last one in the Controls order, or
		// null if there is none.
		for (int i = parent.Controls.Count - 1; i >= 0; i--)
		{
			Control child = parent.Controls[i];
			if (child is BorderedLabelPanel)
				return child as BorderedLabelPanel;
		}
		return null;
	}

	#region Code to handle main SSMS window
	private void SetToolStripButton()
	{
		// No button is added when there is no Tools bar.
		if (base.Addin.Commands.ToolsBar != null)
		{
			CommandBar ToolBarService = base.Addin.Commands.Factory.GetPopup(base.Addin.Commands.ToolsBar, "Customize").CommandBar;
			CommandControl command = base.Addin.Commands.Factory.CreateControl(vsCommandControlType.vsCommandControlTypeButton, "Query Colorizer Config (left) & Colorizer On/Off (right)", "Colorizer Enabled", kAddinName, 2366, "");
			command.AddToCommandBar(ToolBarService);
			command.SetClickHandler(new CommandControl.ClickHandler(DisplayUI));
		}
	}

	bool DisplayUI()
	{
		using (OptionsForm2 config = new OptionsForm2())
		{
			// Rules are reloaded only on OK; the return value reports whether they were.
			if (config.ShowDialog() == DialogResult.OK)
			{
				SetColoringConfigValues();
				return true;
			}
			else
				return false;
		}
	}
	#endregion
}
