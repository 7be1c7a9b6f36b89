/*
 * Runs grid and script commands inside a settings-backed page derived from Quadruple. Most private
 * methods build a fresh command object from base.b, run it with an integer read from
 * ResourceTables, and report whether ResourceTables entry 1 is nonzero. The static constructor
 * writes a Context entry into the shared InsertStatementsSettings instance, and property c hands
 * that same instance out. Many methods come in pairs that differ only in passing entry 8 or entry
 * 7.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.InsertStatements;

[ComVisible(false)]
public class InsertStatementsPage : Quadruple {
    private CommandBar commandBar;
    private CommandBar secondaryCommandBar;

    /// <summary>
    /// A static constructor runs once, before the type is first used, so this Context entry is
    /// already set when any caller reads settings through c.
    /// </summary>
    static InsertStatementsPage() {
        InsertStatementsSettings.Current().Context[StringTable.fh(59446)] = StringTable.fh(59448);
    }

    /// <summary>
    /// Returns the object from InsertStatementsSettings.Current(), which is the same one the static
    /// constructor wrote to.
    /// </summary>
    public override ApplicationSettingsBase c {
        get {
            return InsertStatementsSettings.Current();
        }
    }

    /// <summary>
    /// The using block disposes the dialog once the modal ShowDialog returns; the result ignores
    /// the dialog's outcome and reads ResourceTables entry 1.
    /// </summary>
    private bool ShowDetailsDialog() {
        using (DetailsDialog dialog = new DetailsDialog()) {
            dialog.ShowDialog();
        }
        return ResourceTables.GetInt(1) != 0;
    }

    /// <summary>
    /// The value parameter is never read; the generator always gets entry 0.
    /// </summary>
    private void GenerateInsertScript(string value) {
        new InsertScriptGenerator(base.b).Execute(ResourceTables.GetInt(0));
    }

    /// <summary>
    /// The returned bool comes only from entry 1, not from anything Execute produced.
    /// </summary>
    private bool ExecuteRowCopyWorker() {
        new RowCopyWorker(base.b).Execute(ResourceTables.GetInt(8));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteRowCopyWorkerAlternate() {
        new RowCopyWorker(base.b).Execute(ResourceTables.GetInt(7));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteCellCopy() {
        new CellCopyCommand(base.b).Execute(ResourceTables.GetInt(8));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteCellCopyAlternate() {
        new CellCopyCommand(base.b).Execute(ResourceTables.GetInt(7));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteStatementInserter() {
        new StatementInserter(base.b).Execute(ResourceTables.GetInt(8));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteStatementInserterAlternate() {
        new StatementInserter(base.b).Execute(ResourceTables.GetInt(7));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteRowCopy() {
        new RowCopyCommand(base.b).Execute(ResourceTables.GetInt(8));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteRowCopyAlternate() {
        new RowCopyCommand(base.b).Execute(ResourceTables.GetInt(7));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool CopyCellValue() {
        // The second argument is the same entry-1 test that the method then returns.
        new CellCopyCommand(base.b).CopyCellValue(ResourceTables.GetInt(7), ResourceTables.GetInt(1) != 0);
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteCopyCells() {
        new CopyCellsCommand(base.b).Execute(ResourceTables.GetInt(8));
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ExecuteCopyCellsAlternate() {
        new CopyCellsCommand(base.b).Execute(ResourceTables.GetInt(7));
        return ResourceTables.GetInt(1) != 0;
    }

    /// <summary>
    /// This method and the next each use a new GridFocusCache built from base.b, calling a or b.
    /// </summary>
    private bool ApplyGridFocusCache() {
        new GridFocusCache(base.b).a();
        return ResourceTables.GetInt(1) != 0;
    }

    private bool ApplyGridFocusCacheAlternate() {
        new GridFocusCache(base.b).b();
        return ResourceTables.GetInt(1) != 0;
    }
}
