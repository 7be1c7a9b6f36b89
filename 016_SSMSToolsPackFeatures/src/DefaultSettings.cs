/*
 * Builds one process-wide list of fifteen setting definitions when the type is first used. Each
 * definition holds a key, a label, a template text and an enabled flag. Create fills a fresh
 * SettingDefinition through its setters, and callers read the shared Definitions field. Creating
 * an instance adds nothing to the list.
 */
using System;
using System.Collections.Generic;

internal sealed class DefaultSettings
{
    /// <summary>
    /// This list is filled once by the static constructor and shared by every caller, so any change
    /// made to it is seen everywhere.
    /// </summary>
    internal static List<SettingDefinition> Definitions;

    static DefaultSettings()
    {
        Definitions = new List<SettingDefinition>();

        // The first two entries take their enabled flag from ConstantProvider.fn(0) and the
        // remaining thirteen from fn(1). A flag is true exactly when that value is nonzero.
        Definitions.Add(Create(StringTable.fj(32373), StringTable.fj(32376), "", ConstantProvider.fn(0) != 0));
        // This is the only entry with a multi-line template: two strings joined by
        // Environment.NewLine, so the line break depends on the platform.
        Definitions.Add(Create(StringTable.fj(32505), StringTable.fj(32525),
            string.Concat(StringTable.fj(32543), Environment.NewLine, StringTable.fj(32612)),
            ConstantProvider.fn(0) != 0));
        Definitions.Add(Create(StringTable.fj(32113), StringTable.fj(32133), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32706), StringTable.fj(32725), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32424), StringTable.fj(32445), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32088), StringTable.fj(32109), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32276), StringTable.fj(32291), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32241), StringTable.fj(32259), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32742), StringTable.fj(32744), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32221), StringTable.fj(32226), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32458), StringTable.fj(32480), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32327), StringTable.fj(32340), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32394), StringTable.fj(32410), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32146), StringTable.fj(32162), "", ConstantProvider.fn(1) != 0));
        Definitions.Add(Create(StringTable.fj(32176), StringTable.fj(32207), "", ConstantProvider.fn(1) != 0));
    }

    /// <summary>
    /// Sets all four fields through the setters and returns a new object on each call, so no two
    /// list entries share an instance.
    /// </summary>
    private static SettingDefinition Create(string key, string label, string template, bool enabled)
    {
        SettingDefinition definition = new SettingDefinition();
        definition.SetKey(key);
        definition.SetLabel(label);
        definition.SetTemplate(template);
        definition.SetEnabled(enabled);
        return definition;
    }

    public DefaultSettings()
    {
    }
}
