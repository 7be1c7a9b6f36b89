/*
 * Builds a fixed, ordered list of named settings once, when the class is first used. The static
 * constructor calls Add for each entry, and Add fills a new Setting through its setters and
 * appends it to the shared list, so list order follows call order.
 */
using System;
using System.Collections.Generic;

internal sealed partial class DefaultSettings
{
	/// <summary>
	/// Filled only by the static constructor, but it is a mutable public-to-assembly list, so any
	/// later change is seen by every reader.
	/// </summary>
	internal static List<Setting> Settings;

	static DefaultSettings()
	{
		Settings = new List<Setting>();

		// Enabled is true only when the looked-up integer is nonzero; every entry here has an
		// empty note.
		Add(StringTable.fh(2835), StringTable.fh(2846), "", IntConstants.fl(0) != 0);
		// This value spans two lines, joined with the platform's Environment.NewLine.
		Add(StringTable.fh(2709), StringTable.fh(2721),
			string.Concat(StringTable.fh(2739), Environment.NewLine, StringTable.fh(2808)),
			IntConstants.fl(0) != 0);
		Add(StringTable.fh(2917), StringTable.fh(2929), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(3422), StringTable.fh(3433), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(2891), StringTable.fh(2896), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(2953), StringTable.fh(2966), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(2654), StringTable.fh(2669), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(2856), StringTable.fh(2874), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(3450), StringTable.fh(2692), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(3063), StringTable.fh(3068), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(2978), StringTable.fh(3000), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(3368), StringTable.fh(3389), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(3025), StringTable.fh(3041), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(3338), StringTable.fh(3354), "", IntConstants.fl(1) != 0);
		Add(StringTable.fh(2182), StringTable.fh(2197), "", IntConstants.fl(1) != 0);
	}

	private static void Add(string name, string value, string note, bool enabled)
	{
		Setting setting = new Setting();
		setting.SetName(name);
		setting.SetValue(value);
		setting.SetNote(note);
		setting.SetEnabled(enabled);
		Settings.Add(setting);
	}
}
