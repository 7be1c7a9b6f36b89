/*
 * Holds one window-coloring rule: a "server#database" spec split into upper-cased server and
 * database patterns, plus its strip color, dock side, regex and enabled flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ColoringRule
{
	public string ServerPattern;

	public string DatabasePattern;

	public bool IsEnabled;

	public DockStyle Dock;

	public Color StripColor;

	public bool IsRegex;

	public string RawServerName;

	public string RawDatabasePattern;

	public Color FallbackColor;

	public ColoringRule(string serverSpec, bool isRegex, bool isEnabled, int dock, Color stripColor, string rawDatabasePattern, Color fallbackColor)
	{
		// For example, "sql01#Sales" gives ServerPattern "SQL01" and DatabasePattern "SALES". With
		// no '#', DatabasePattern is empty, which the resolver treats as any database. Text after
		// a second '#' is dropped.
		string[] parts = serverSpec.Split(new char[] { '#' });
		this.ServerPattern = parts[0].ToUpper();
		this.DatabasePattern = ((parts.Length > 1) ? parts[1] : "").ToUpper();
		this.StripColor = stripColor;
		this.IsEnabled = isEnabled;
		this.Dock = (DockStyle)dock;
		this.IsRegex = isRegex;
		this.RawDatabasePattern = rawDatabasePattern;
		this.RawServerName = serverSpec;
		this.FallbackColor = fallbackColor;
	}
}
