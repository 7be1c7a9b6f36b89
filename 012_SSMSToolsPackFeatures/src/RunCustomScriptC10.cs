/*
 * Runs a named custom script: when the settings' Enabled flag is off it shows a message box and
 * stops, otherwise it builds a ScriptEntry, swaps each registered token name in its SQL for the
 * token's value, and passes the entry on. A command-bar control, added only when its host member
 * is present, opens the options form on click.
 */
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.RunCustomScript;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(false)]
public partial class RunCustomScriptC10 : PackageBase
{
	private ReplacementTextProcessor replacementProcessor;

	/// <summary>
	/// Static, so shared by every instance; it must be filled before a script runs, since a foreach
	/// over null throws.
	/// </summary>
	internal static List<ReplacementToken> replacementTokens;

	public override ApplicationSettingsBase c
	{
		get
		{
			return RunCustomScriptSettings.a();
		}
	}

	private void ExecuteScript(string scriptName)
	{
		if (!RunCustomScriptSettings.a().Enabled)
		{
			MessageBox.Show(NodeWeight.d, StringTable.fh(55326), StringTable.fh(55369), (MessageBoxButtons)IntConstants.fl(0), (MessageBoxIcon)IntConstants.fl(49));
			return;
		}
		ScriptEntry entry = new ScriptEntry(scriptName);
		ApplyReplacements(entry);
		this.f(entry);
	}

	private void ApplyReplacements(ScriptEntry entry)
	{
		foreach (ReplacementToken token in replacementTokens)
		{
			string value = token.GetValue();
			// This one token's value gets an extra text replacement before it is substituted.
			if (token.GetName() == StringTable.fh(55385))
			{
				value = value.Replace(StringTable.fh(55410), StringTable.fh(55408));
			}
			// Every occurrence is replaced, and tokens run in list order, so a value containing a
			// later token's name is itself replaced on that later pass.
			entry.SetSql(entry.GetSql().Replace(token.GetName(), value));
		}
	}

	private void SetupCommandBar()
	{
		if (base.b.w.g != null)
		{
			CommandBar commandBar = base.b.w.k.m(base.b.w.g, StringTable.fh(55413)).CommandBar;
			CommandControl control = base.b.w.k.e((vsCommandControlType)IntConstants.fl(4), StringTable.fh(55690), StringTable.fh(55715), StringTable.fh(55727), IntConstants.fl(28), "");
			control.c(commandBar);
			control.a(new CommandControl.ClickHandler(this.ShowOptions));
		}
	}

	private bool ShowOptions()
	{
		using (OptionsForm form = new OptionsForm(replacementProcessor))
		{
			form.ShowDialog();
			this.a();
		}
		return IntConstants.fl(1) != 0;
	}

	internal class ReplacementToken
	{
		private string name;

		private string description;

		private ValueProvider valueProvider;

		public ReplacementToken(string name, string description, ValueProvider valueProvider)
		{
			this.name = name;
			this.description = description;
			if (valueProvider != null)
			{
				this.valueProvider = valueProvider;
			}
		}

		public string GetValue()
		{
			// Tokens built without a provider fall back to a fixed table string.
			if (valueProvider == null)
			{
				return StringTable.fh(55565);
			}
			return valueProvider();
		}

		public string GetName()
		{
			return name;
		}

		public string GetDescription()
		{
			return description;
		}

		public delegate string ValueProvider();
	}
}
