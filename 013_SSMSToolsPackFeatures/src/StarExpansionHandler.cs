/*
 * Decides whether an editor command should expand a `*` in a SELECT into a column list, and also
 * holds helpers for alias prefixing, table listing and identifier quoting. The star path checks
 * settings and the characters before the caret. It then parses the whole buffer and walks the
 * parse tree in a fixed order. First `SelectTracker` locates the star and its statement. Then
 * `FromClauseCollector` gathers table sources from the FROM clause, and `CteColumnCollector`
 * visits the statement with those results. The final result comes from `c`. Failures at any stage
 * return false, and parse failures also show a `CountdownPopup`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio;
using SSMSToolsPackFeatures.EdPlus;
using Microsoft.SqlServer.TransactSql.ScriptDom;

[Intercept(typeof(ErrorProcessingExit))]
internal sealed partial class StarExpansionHandler
{
    /// <summary>
    /// Closes every open `CountdownPopup`, ignoring any exception from closing, and always returns
    /// false whatever command arrives.
    /// </summary>
    private bool QueryStatusExpandAll(VSConstants.VSStd2KCmdID nCmdID, IVsTextView pvaIn, IntPtr cmdText)
    {
        try
        {
            foreach (Form frm in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(frm => frm is CountdownPopup))
                frm.Close();
        }
        catch
        {
        }
        return false;
    }

    private bool QueryStatusExpandStar(VSConstants.VSStd2KCmdID nCmdID, IVsTextView pDoc, IntPtr intPtr)
    {
        // `EnableExpandStar` 0 disables expansion, 1 allows only TAB and 2 allows only RETURN; any
        // other value lets every command through.
        if (!EdPlusSettings.GetInstance().Enabled || EdPlusSettings.GetInstance().EnableExpandStar == 0 ||
            (EdPlusSettings.GetInstance().EnableExpandStar == 1 && nCmdID != VSConstants.VSStd2KCmdID.TAB) ||
            (EdPlusSettings.GetInstance().EnableExpandStar == 2 && nCmdID != VSConstants.VSStd2KCmdID.RETURN))
            return false;

        int row, column;
        pDoc.GetCaretPos(out row, out column);

        string lt;
        IVsTextLines buf;
        pDoc.GetBuffer(out buf);
        // Past the first column the two characters before the caret are read, and the second must
        // equal the character from `GetIntElement(100)`; otherwise only the single preceding
        // character is read and it must be `*`.
        if (column > 1)
        {
            buf.GetLineText(row, column - 2, row, column, out lt);
            if (lt == null || lt == "*" || lt[1] != (char)ArrayDataAccess.GetIntElement(100))
                return false;
        }
        else
        {
            buf.GetLineText(row, column - 1, row, column, out lt);
            if (lt != "*")
                return false;
        }

        // The edit points span the whole buffer, from (0,0) to the end of the last line, so the
        // parser sees the entire script; the caret is passed 1-based as row+1, column+1.
        int lineCount;
        int lengEnd;
        object editPointStart;
        object editPointEnd;
        buf.GetLineCount(out lineCount);
        buf.CreateEditPoint(0, 0, out editPointStart);
        buf.GetLengthOfLine(lineCount - 1, out lengEnd);
        buf.CreateEditPoint(lineCount - 1, lengEnd, out editPointEnd);

        var astx = EdPlusWorkspaceManager.k(editPointStart as EditPoint, editPointEnd as EditPoint, row + 1, column + 1);

        if (astx.GetParsedFragment() == null)
        {
            string message = "";
            // Error detail is added only when a parse error object exists; either way a popup is
            // shown and no expansion happens.
            if (astx.GetParseError() == null)
                message = "Parsing failed." + Environment.NewLine;
            else
                message = "Parsing failed." + Environment.NewLine + "(Offset " + astx.GetParseError().Message + "; Line=" + astx.GetParseError().Line + "; Column=" + astx.GetParseError().Column + ")" + Environment.NewLine;
            CountdownPopup tp1 = new CountdownPopup(ArrayDataAccess.GetIntElement(392), true);
            tp1.SetMessage(message);
            tp1.Show(Brace.e);
            return false;
        }

        var visitor = new SelectTracker(row, column);
        astx.GetParsedFragment().Accept(visitor);

        if (visitor.GetSelectStar() == null || visitor.GetStatement() == null)
            return false;

        var qeFrom = visitor.GetFromClause();
        if (qeFrom == null)
            return false;

        // The FROM-clause collector runs before the CTE collector, which is given its results; `c`
        // reads those results only after both passes.
        var eTVisitor = new FromClauseCollector(row, column, astx.GetPendingItems());
        qeFrom.Accept(eTVisitor);

        var cteVisitor = new CteColumnCollector(eTVisitor.GetResults(), row, column);
        visitor.GetStatement().Accept(cteVisitor);

        return c(pDoc, buf, visitor.GetSelectStar(), eTVisitor.GetResults());
    }

    /// <summary>
    /// Zero tables gives false, one defers to `IncludeTableAliasForSingleTable`, and more than one
    /// gives true; for example 3 yields true, and negative counts fall through to false.
    /// </summary>
    private bool ShouldPrefixAlias(int tableCount)
    {
        if (tableCount == 0)
            return false;

        if (tableCount == 1)
            return EdPlusSettings.GetInstance().IncludeTableAliasForSingleTable;

        if (tableCount > 1)
            return true;

        return false;
    }

    /// <summary>
    /// An empty list shows nothing. Otherwise each entry becomes one numbered line: schema (or
    /// `defaultSchema`), database (or `defaultDatabase`), prefix (or a fixed fallback string), then
    /// name and suffix when not empty.
    /// </summary>
    private void ShowColumnList(List<DerivedTableInfo> items, string defaultSchema, string defaultDatabase)
    {
        if (items.Count == 0)
            return;

        string text = StringTable.GetString(72935) + Environment.NewLine + Environment.NewLine;
        int index = 1;
        foreach (DerivedTableInfo item in items)
        {
            text += index + StringTable.GetString(72898);

            if (item.SchemaName != "")
                text += item.SchemaName + StringTable.GetString(72926);
            else
                text += defaultSchema + StringTable.GetString(72926);

            if (item.DatabaseName != "")
                text += item.DatabaseName + StringTable.GetString(72926);
            else
                text += defaultDatabase + StringTable.GetString(72926);

            if (item.SchemaPrefix != "")
                text += item.SchemaPrefix + StringTable.GetString(72926);
            else
                text += StringTable.GetString(72920);

            if (item.Name != "")
                text += item.Name;

            if (item.Suffix != "")
                text += item.Suffix;

            text += Environment.NewLine;
            index++;
        }

        text = text + Environment.NewLine + StringTable.GetString(72919) + Environment.NewLine + StringTable.GetString(72847) + Environment.NewLine + StringTable.GetString(72828);

        CountdownPopup popup = new CountdownPopup(ArrayDataAccess.GetIntElement(586));
        popup.SetMessage(text);
        popup.Show(Brace.e);
    }

    /// <summary>
    /// An empty name is returned unchanged. Otherwise the name is wrapped in the two delimiter
    /// strings unless its first character is a letter or one of two looked-up characters, and every
    /// character is a letter, digit or one of four looked-up characters.
    /// </summary>
    private string QuoteIdentifier(string name)
    {
        if (name == "")
            return name;

        char first = name.First();
        bool validStart = char.IsLetter(first) || first == (char)ArrayDataAccess.GetIntElement(186) || first == (char)ArrayDataAccess.GetIntElement(86);
        bool validChars = name.All(ch => char.IsLetterOrDigit(ch)
            || ch == (char)ArrayDataAccess.GetIntElement(86)
            || ch == (char)ArrayDataAccess.GetIntElement(186)
            || ch == (char)ArrayDataAccess.GetIntElement(46)
            || ch == (char)ArrayDataAccess.GetIntElement(107));

        if (!(validStart && validChars))
            return StringTable.GetString(72756) + name + StringTable.GetString(72758);

        return name;
    }
}
