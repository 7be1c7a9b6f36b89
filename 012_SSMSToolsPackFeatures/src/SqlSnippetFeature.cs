/*
 * Reads snippet shortcuts from the default SqlSnippetSettings into a dictionary, adds three menu
 * commands, and handles their clicks by opening a SnippetDialog. The managing command reloads the
 * dictionary after the dialog closes, so changes take effect without a restart. The create and add
 * commands read text from the active document's selection. Each handler disposes its dialog in a
 * finally block and returns whether a dialog was shown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.SqlSnippet;

/// <summary>
/// Provides SQL snippets for shortcut expansion
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class SqlSnippetFeature : PackageBase {

    /// <summary>
    /// Keyed by the upper-cased shortcut. A repeated shortcut is stored under the key plus "_" and
    /// its list index, so no entry is dropped.
    /// </summary>
    private Dictionary<string, ValueBag> snippets;
    private ReplacementTextProcessor replacementTextProcessor;

    /// <summary>
    /// Runs once, before any instance exists, so every use of the shared default settings sees this
    /// FeatureName context.
    /// </summary>
    static SqlSnippetFeature() {
        SqlSnippetSettings.GetDefault().Context["FeatureName"] = "SqlSnippet";
    }

    private void LoadSnippets() {
        int i;
        string q;
        bool b;
        string sh;

        // Shortcut, text and ignore-case values are parallel lists read at the same index. The
        // count comes from the shortcut list alone, so the other two lists must be at least as
        // long.
        int count = SqlSnippetSettings.GetDefault().SqlSnippetShortCut.Count;

        this.snippets = new Dictionary<string, ValueBag>();
        i = 0;
        while (i < count) {
            q = SqlSnippetSettings.GetDefault().SqlSnippetShortCut[i];

            string s = SqlSnippetSettings.GetDefault().SqlSnippetText[i];

            // A value that does not parse as a boolean leaves b false, meaning case is not
            // ignored.
            bool.TryParse(SqlSnippetSettings.GetDefault().SqlSnippetIgnoreCase[i], out b);

            sh = q.ToUpper();
            // Shortcuts "sel" at index 0 and "SEL" at index 2 both upper-case to "SEL", so they
            // are stored as "SEL" and "SEL_2".
            if (this.snippets.ContainsKey(sh))
                this.snippets.Add(sh + "_" + i.ToString(), new ValueBag(q, s, b));
            else
                this.snippets.Add(sh, new ValueBag(q, s, b));

            i++;
        }

    }

    private void CreateCommands() {
        CommandBar toolsBar;

        // When base.b.w.g is null, no commands are registered and none of the handlers can be
        // reached from the menus.
        if (base.b.w.g != null) {

            toolsBar = base.b.w.k.m(base.b.w.g, "Tools").CommandBar;

            CommandControl create = base.b.w.k.d(vsCommandControlType.vsCommandControlTypeButton, "SqlSnippetCreate", "Create SQL Snippet", "Create a new SQL snippet from the current text", 0, "", vsCommandStyle.vsCommandStyleText);
            create.a(new CommandControl.ClickHandler(this.CreateSnippet));
            create.d(base.b.w.i, base.b.w.i.Controls.Count + 1, true);

            CommandControl manage = base.b.w.k.e(vsCommandControlType.vsCommandControlTypeButton, "SqlSnippetManage", "Manage SQL Snippets", "Manage the SQL snippets", 0, "");
            manage.c(toolsBar);
            manage.a(new CommandControl.ClickHandler(this.ManageSnippets));

            CommandControl add = base.b.w.k.d(vsCommandControlType.vsCommandControlTypeButton, "SqlSnippetAdd", "Add SQL Snippet", "Add a SQL snippet from the selected definition", 0, "", vsCommandStyle.vsCommandStyleText);
            add.a(new CommandControl.ClickHandler(this.AddSnippetFromSelection));
            add.d(base.b.w.i, base.b.w.i.Controls.Count + 1, false);
        }

    }


    public override ApplicationSettingsBase Settings {
        get { return SqlSnippetSettings.GetDefault(); }
    }

    private bool IsSupportedTextView(IVsTextView a) {
        return base.b.u.a(a);
    }
    private bool IsActiveTextView(IVsTextView a) {
        return base.b.u.b(a);
    }

    /// <summary>
    /// Indents every line of the snippet text
    /// </summary>
    /// <param name="q">snippet text</param>
    /// <param name="sy">indentation put after each line break</param>
    /// <returns>Indented snippet text</returns>
    private string IndentSnippet(string q, string sy) {

        sy = System.Text.RegularExpressions.Regex.Replace(sy, "[\n]", "\r\n");

        q = q.Replace(Environment.NewLine, "\u0001");
        q = q.Replace("\n", "\u0001");
        q = q.Replace("\r", "\u0001");
        q = q.Replace("\u0001", Environment.NewLine + sy);

        return q;
    }

    private bool ManageSnippets() {
        SnippetDialog form;

        form = new SnippetDialog(base.b, this.replacementTextProcessor);
        try {
            // Any result other than Cancel reloads the shortcuts, because the dialog may have
            // changed the stored settings.
            if (form.ShowDialog() != DialogResult.Cancel)
                this.LoadSnippets();
        } finally {
            if (form != null)
                form.Dispose();
        }
        return true;
    }

    private bool AddSnippetFromSelection() {
        TextDocument doc;
        SnippetDialog form = null;

        // Get the active editing document and its selection
        doc = NodeWeight.f(base.b.n.ActiveWindow);
        // A missing document, or a selection that is empty or only whitespace, returns false
        // without opening a dialog.
        if (doc == null || string.IsNullOrEmpty(doc.Selection.Text.Trim()))
            return false;

        // Create the management form
        form = new SnippetDialog(base.b, this.replacementTextProcessor);
        try {
            // If not valid snippet definition is detected, stop processing
            if (!form.j(doc.Selection.Text)) {
                System.Windows.Forms.MessageBox.Show("It seems that the current selection does not represent a valid snippet definition.", "Snippet definition format issue", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            form.ShowDialog();
        } finally {
            if (form != null)
                form.Dispose();
        }
        return true;
    }

    private bool CreateSnippet() {
        EditPoint ep1 = null;
        EditPoint ep2;
        TextDocument doc;
        SnippetDialog form;
        bool r = false;
        string stxt;

        // Get the active editing document and its selection
        doc = NodeWeight.f(base.b.n.ActiveWindow);
        if (doc == null) {
            return false;
        }

        // Define the snippet text
        stxt = string.Empty;

        // Take the whole document when nothing is selected, else the selected text
        if (doc.Selection.Text == string.Empty) {
            ep1 = doc.StartPoint.CreateEditPoint();
            ep2 = doc.EndPoint.CreateEditPoint();
            // GetLines treats its end line as exclusive, so the + 1 includes the document's last
            // line.
            stxt = ep1.GetLines(ep1.Line, ep2.Line + 1);
        } else {
            stxt = doc.Selection.Text;
        }

        // An empty document gives empty text, so no dialog opens and false is returned.
        if (stxt == string.Empty) {
            r = false;
        } else {

            // Create the form
            form = new SnippetDialog(base.b, this.replacementTextProcessor);
            try {
                // Set the form to create mode with the selected data
                form.i("Create a new SQL Snippet", stxt);

                form.ShowDialog();
            } finally {
                if (form != null)
                    form.Dispose();
            }

            // True means only that the dialog was shown. It does not tell whether a snippet was
            // saved.
            r = true;
        }
        return r;
    }

}
