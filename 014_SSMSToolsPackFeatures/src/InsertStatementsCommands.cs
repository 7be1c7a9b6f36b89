/*
 * Binds insert-statement commands to a shared settings singleton and to a group of private
 * handlers. Each handler builds a helper around the inherited b member and invokes it with an
 * integer read from ResourceLookup. Paired handlers differ only in the index they read, 8 or 7,
 * while GenerateInsertStatements reads index 0. Every bool handler returns whether index 1 of
 * ResourceLookup is nonzero, so its result does not depend on what the helper did. The static
 * constructor seeds the settings context once, before the type is first used.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.InsertStatements;

[ComVisible(false)]
public class InsertStatementsCommands : Quad
{
    private CommandBar primaryCommandBar;
    private CommandBar secondaryCommandBar;

    /// <summary>
    /// Runs once per app domain, before the first instance is created or any static member is
    /// touched, so CurrentSettings already carries this context entry.
    /// </summary>
    static InsertStatementsCommands()
    {
        InsertStatementsSettings.GetInstance().Context[ResourceStringLoader.GetString(57697)] = ResourceStringLoader.GetString(57707);
    }

    /// <summary>
    /// Returns the same singleton the static constructor wrote into, not a fresh settings object.
    /// </summary>
    public override ApplicationSettingsBase CurrentSettings
    {
        get
        {
            return InsertStatementsSettings.GetInstance();
        }
    }

    private bool ShowOptions()
    {
        // The using block disposes the dialog after the modal ShowDialog call returns, and the
        // dialog result is ignored.
        using (OptionsDialog dialog = new OptionsDialog())
        {
            dialog.ShowDialog();
        }
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private void GenerateInsertStatements(string argument)
    {
        new StatementInserter(base.b).h(ResourceLookup.GetIntAt(0));
    }

    private bool CopySelectionPrimary()
    {
        new SelectionCopier(base.b).h(ResourceLookup.GetIntAt(8));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool CopySelectionSecondary()
    {
        new SelectionCopier(base.b).h(ResourceLookup.GetIntAt(7));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool SelectPrimary()
    {
        new SelectionHelper(base.b).h(ResourceLookup.GetIntAt(8));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool SelectSecondary()
    {
        new SelectionHelper(base.b).h(ResourceLookup.GetIntAt(7));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool ApplySemicolonsPrimary()
    {
        new SemicolonHelper(base.b).h(ResourceLookup.GetIntAt(8));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool ApplySemicolonsSecondary()
    {
        new SemicolonHelper(base.b).h(ResourceLookup.GetIntAt(7));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool FormatPrimary()
    {
        new FormatHelper(base.b).h(ResourceLookup.GetIntAt(8));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool FormatSecondary()
    {
        new FormatHelper(base.b).h(ResourceLookup.GetIntAt(7));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    /// <summary>
    /// Unlike SelectSecondary, this also passes the index-1 flag into the helper, so the helper and
    /// the return value see the same value.
    /// </summary>
    private bool SelectSecondaryWithOption()
    {
        new SelectionHelper(base.b).a(ResourceLookup.GetIntAt(7), ResourceLookup.GetIntAt(1) != 0);
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool CopyFocusedGridPrimary()
    {
        new FocusedGridCopier(base.b).SetCopyMode(ResourceLookup.GetIntAt(8));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool CopyFocusedGridSecondary()
    {
        new FocusedGridCopier(base.b).SetCopyMode(ResourceLookup.GetIntAt(7));
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool FocusGridFirst()
    {
        new GridFocusHelpers(base.b).a();
        return ResourceLookup.GetIntAt(1) != 0;
    }

    private bool FocusGridSecond()
    {
        new GridFocusHelpers(base.b).b();
        return ResourceLookup.GetIntAt(1) != 0;
    }
}
