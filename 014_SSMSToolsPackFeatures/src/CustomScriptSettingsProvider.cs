/*
 * Builds a script document from script text, replaces each registered placeholder pattern with a
 * value computed at run time, and passes the result on. Nothing runs when the settings report the
 * feature as disabled. A separate method shows a modal settings dialog.
 */
using SSMSToolsPackFeatures.RunCustomScript;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(false)]
public partial class CustomScriptSettingsProvider : Quad
{
	/// <summary>
	/// Pairs a literal search pattern with a delegate that computes its substitute text each time a
	/// script runs.
	/// </summary>
	internal class Replacement
	{
		public delegate string ValueResolver();

		private string pattern;

		private string fallback;

		private ValueResolver resolver;

		public Replacement(string pattern, string fallback, ValueResolver resolver)
		{
			this.pattern = pattern;
			this.fallback = fallback;
			if ((resolver != null)) {
				this.resolver = resolver;
			}
		}

		/// <summary>
		/// With no resolver, returns an empty string, so the pattern is removed from the script.
		/// </summary>
		public string Resolve()
		{
			if ((this.resolver != null)) {
				return this.resolver();
			}
			return "";
		}

		public string GetPattern()
		{
			return this.pattern;
		}

		public string GetFallback()
		{
			return this.fallback;
		}
	}

	private ReplacementTextsProvider textsProvider;

	/// <summary>
	/// Shared by every instance and must be assigned before a script runs, since ApplyReplacements
	/// enumerates it without a null check.
	/// </summary>
	internal static List<Replacement> Replacements;

	public override ApplicationSettingsBase Settings
	{
		get
		{
			return RunCustomScriptSettings.a();
		}
	}

	private void RunCustomScript(string script)
	{
		// Returns before any document is built, so a disabled feature changes nothing.
		if (!RunCustomScriptSettings.a().Enabled) {
			MessageBox.Show(Dyad.e, "The feature FormatSelectedName has been disabled in the options.", "Function disabled", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		ScriptDocument document = new ScriptDocument(script);
		// Placeholders are replaced before the document is passed on, so the later call sees the
		// final text.
		this.ApplyReplacements(document);
		this.f(document);
	}

	private void ApplyReplacements(ScriptDocument document)
	{
		List<Replacement>.Enumerator enumerator = default(List<Replacement>.Enumerator);
		try {
			enumerator = Replacements.GetEnumerator();
			while (enumerator.MoveNext()) {
				Replacement current = enumerator.Current;
				string text = current.Resolve();
				// For the "-" pattern, "x=$row_value" in the resolved value becomes
				// "x=$$row_value$$".
				if ((current.GetPattern() == "-")) {
					text = text.Replace("$row_value", "$$row_value$$");
				}
				// Each pattern is replaced in the text left by earlier ones, so list order
				// matters: a value containing a later pattern gets replaced again.
				document.k(document.j().Replace(current.GetPattern(), text));
			}
		} finally {
			enumerator.Dispose();
		}
	}

	private bool ShowSettings()
	{
		bool result = true;
		// The dialog is modal; the following call runs after it closes and before the form is
		// disposed.
		using (SettingsForm settingsForm = new SettingsForm(this.textsProvider)) {
			settingsForm.ShowDialog();
			this.First();
		}
		return result;
	}
}
