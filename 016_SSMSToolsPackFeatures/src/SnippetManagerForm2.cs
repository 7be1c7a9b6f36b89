/*
 * Edits SQL snippets kept as one XML string in the shared SqlSnippetSettings instance, using a
 * grid and text boxes bound to a DataTable. LoadSnippets parses that string into the table.
 * ApplySettings walks the table back into XML, stores it and reloads. Import merges dialog records
 * into the stored XML by case-insensitive name and saves it. Export writes selected records to an
 * XML file, while preview and export-all render the table as HTML. Created values travel as UTC
 * tick strings in the XML and appear in the grid as local "yyyy-MM-dd HH:mm" text, with conversion
 * done in both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Settings page that overrides ApplySettings from Coupling to push the grid's contents into
/// SqlSnippetSettings before calling the base implementation.
/// </summary>
internal sealed class SnippetManagerForm2 : Coupling
{
    /// <summary>
    /// Value written to every Locked cell on the next click of the Locked column header, then
    /// flipped. It starts false, so the first header click clears all Locked boxes and the second
    /// sets them all.
    /// </summary>
    private bool selectAllState;
    /// <summary>
    /// Only used to construct ReplacementTextsForm in OnEditorClick.
    /// </summary>
    private PackageContext packageContext;
    /// <summary>
    /// Disposed in Dispose only when non-null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox enabledCheckBox;
    private System.Windows.Forms.SplitContainer splitContainer;
    private System.Windows.Forms.Label findNameLabel;
    private System.Windows.Forms.RadioButton autocompletionRadioButton;
    private System.Windows.Forms.RadioButton enterKeyRadioButton;
    private System.Windows.Forms.DataGridView snippetsGrid;
    private System.Windows.Forms.RichTextBox snippetTextBox;
    private System.Windows.Forms.Label insertLabel;
    private System.Windows.Forms.Button importButton;
    private System.Windows.Forms.Button exportButton;
    private System.Windows.Forms.Button exportAllButton;
    private System.Windows.Forms.Button exportPreviewButton;
    private System.Windows.Forms.WebBrowser previewBrowser;
    private System.Windows.Forms.TextBox newNameTextBox;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Panel newNamePanel;
    private System.Windows.Forms.TextBox lookupTextBox;
    private System.Windows.Forms.Label lookupLabel;
    private System.Windows.Forms.Label countLabel;
    private System.Windows.Forms.Button editorButton;
    private System.Windows.Forms.TextBox codeTextBox;
    private System.Windows.Forms.Label codeLabel;
    private System.Windows.Forms.Panel codePanel;
    private System.Windows.Forms.Panel dividerPanel;
    private System.Windows.Forms.Panel createdPanel;
    private System.Windows.Forms.TextBox createdTextBox;
    private System.Windows.Forms.Label createdLabel;

    /// <summary>
    /// Copies the enabled flag and completion key into the settings, then serializes the grid's
    /// table as the new snippet XML.
    /// </summary>
    protected override bool ApplySettings()
    {
        SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().Enabled = enabledCheckBox.Checked;
        // With autocompletion checked the inner value is 1, which is not 0, so CompletionKey
        // becomes 0. With the Enter key option checked it becomes 1.
        SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().CompletionKey = (autocompletionRadioButton.Checked ? 1 : 0) == 0 ? 1 : 0;
        // Relies on LoadSnippets having already set the grid's DataSource to a DataTable.
        DataTable dataTable = snippetsGrid.DataSource as DataTable;
        StringBuilder sb = new StringBuilder();
        // The root ID is the current UTC tick count, so each apply writes a different ID.
        sb.Append("<SqlSnippets ID=\"" + DateTime.UtcNow.Ticks + "\">");
        // Rows marked Locked, or with an empty Name or Snippet, are left out of the XML, so they
        // disappear after the reload below.
        foreach (DataRow row in dataTable.Rows)
            if (!Convert.ToBoolean(row["Locked"]))
                if (!String.IsNullOrEmpty(row["Name"].ToString()))
                    if (!String.IsNullOrEmpty(row["Snippet"].ToString()))
                    {
                        // Created is shown as a formatted local date, which is parsed back and
                        // converted to UTC; a raw tick string is also accepted, otherwise the
                        // record gets a null date.
                        object created = row["Created"];
                        if (created == null) created = "";
                        string createdString = created.ToString();
                        DateTime? createdDate = null;
                        long createdLong;
                        // A bare number is taken as UTC ticks. A text such as the grid's
                        // "yyyy-MM-dd HH:mm" form fails this parse and falls to the exact-format
                        // branch.
                        if (long.TryParse(createdString, out createdLong)) createdDate = new DateTime(createdLong, DateTimeKind.Utc);
                        else
                        {
                            DateTime parsedLocal;
                            if (DateTime.TryParseExact(createdString, "yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out parsedLocal))
                                createdDate = parsedLocal.ToUniversalTime();
                        }

                        var name = row["Name"].ToString();
                        var snippet = row["Snippet"].ToString();
                        var key = Convert.ToBoolean(row["KeyBool"]);
                        var code = row["Code"];
                        string code2;
                        // A DataRow field holding DBNull is not null and gives an empty string
                        // from ToString, so code2 ends up "" in either case.
                        if ((code == null)) code2 = null;
                        else code2 = code.ToString();
                        if ((code2 == null)) code2 = "";
                        ProfileRecord record = new ProfileRecord(name, snippet, key, code2, createdDate);
                        // LoadSnippets only reads SnippetGroup children of the root with Name,
                        // Snippet, KeyBool and Code elements and an optional Created, so the round
                        // trip depends on Describe producing that shape.
                        sb.Append(record.Describe());
                    }
        sb.Append(@"</SqlSnippets>");

        SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().SqlSnippets = sb.ToString();
        // Reloading rebuilds the table from the XML just stored. This drops the skipped rows,
        // clears every Locked flag and reformats each Created date.
        LoadSnippets();
        return base.ApplySettings();
    }

    /// <summary>
    /// Builds a fresh table from the stored XML and rebinds the grid and the three detail text
    /// boxes to it.
    /// </summary>
    private void LoadSnippets()
    {
        DataTable dataTable = new DataTable();
        dataTable.Columns.Add("Name", typeof(System.String));
        dataTable.Columns.Add("KeyBool", typeof(System.Boolean));
        dataTable.Columns.Add("Locked", typeof(System.Boolean));
        dataTable.Columns.Add("Snippet", typeof(System.String));
        dataTable.Columns.Add("Code", typeof(System.String));
        dataTable.Columns.Add("Created", typeof(System.String));
        // These defaults fill columns omitted by Rows.Add. AddAndSelectRow passes four values, so
        // Code and Created become "".
        dataTable.Columns["Name"].DefaultValue = "";
        dataTable.Columns["KeyBool"].DefaultValue = true;
        dataTable.Columns["Locked"].DefaultValue = false;
        dataTable.Columns["Snippet"].DefaultValue = "";
        dataTable.Columns["Code"].DefaultValue = "";
        dataTable.Columns["Created"].DefaultValue = "";
        XDocument document = XDocument.Parse(SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().SqlSnippets);
        foreach (var element in document.Root.Elements("SnippetGroup"))
        {
            // Name, Snippet, KeyBool and Code must all be present, because a missing element makes
            // Element return null and the Value access throws.
            var name = element.Element("Name").Value;
            var snippet = element.Element("Snippet").Value;
            // bool.Parse accepts "True" and "False" in any case, which matches what bool.ToString
            // writes in export and import.
            var key = bool.Parse(element.Element("KeyBool").Value);
            var code = element.Element("Code").Value;
            var created = element.Element("Created");
            var createString = "";
            // Created is optional. A missing or non-numeric value leaves the displayed text empty,
            // and that empty text is parsed as neither ticks nor a date on the next apply, so the
            // record is written with a null date.
            if ((created != null))
            {
                long createdLong = 0;
                if (long.TryParse(created.Value, out createdLong))
                {
                    DateTime createValue = new DateTime(createdLong, DateTimeKind.Utc);
                    DateTime localCreateValue = createValue.ToLocalTime();
                    createString = localCreateValue.ToString("yyyy-MM-dd HH:mm");
                }
            }
            // Locked is always false for loaded rows, so locking only lasts until the next reload.
            dataTable.Rows.Add(name, key, false, snippet, code, createString);
        }

        snippetsGrid.DataSource = dataTable;

        snippetsGrid.Columns["Name"].HeaderText = "Name";
        snippetsGrid.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        snippetsGrid.Columns["Name"].SortMode = DataGridViewColumnSortMode.Automatic;
        // The initial display order is by Name ascending. OnCreatedLabelClick can later re-sort by
        // status.
        snippetsGrid.Sort(snippetsGrid.Columns["Name"], ListSortDirection.Ascending);

        snippetsGrid.Columns["KeyBool"].HeaderText = "Status";
        snippetsGrid.Columns["KeyBool"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        snippetsGrid.Columns["KeyBool"].ToolTipText = "Active";

        snippetsGrid.Columns["Locked"].HeaderText = "Locked";
        snippetsGrid.Columns["Locked"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        snippetsGrid.Columns["Locked"].Resizable = DataGridViewTriState.False;

        // These columns stay in the table but are hidden, and are edited through the bound text
        // boxes instead.
        snippetsGrid.Columns["Snippet"].Visible = false;
        snippetsGrid.Columns["Code"].Visible = false;
        snippetsGrid.Columns["Created"].Visible = false;

        // Clearing first matters because LoadSnippets runs again after every apply and import.
        // Adding a second binding for the same Text property throws.
        snippetTextBox.DataBindings.Clear();
        snippetTextBox.DataBindings.Add("Text", dataTable, "Snippet");

        codeTextBox.DataBindings.Clear();
        codeTextBox.DataBindings.Add("Text", dataTable, "Code");

        this.createdTextBox.DataBindings.Clear();
        this.createdTextBox.DataBindings.Add("Text", dataTable, "Created");
    }

    /// <summary>
    /// A header click has RowIndex -1, so only a click on the Locked column header sets every row
    /// at once. Clicks on cells in the body fall through.
    /// </summary>
    private void OnGridCellClick(object a, DataGridViewCellEventArgs @do)
    {
        if (@do.ColumnIndex == snippetsGrid.Columns["Locked"].Index && @do.RowIndex < 0)
        {
            foreach (DataGridViewRow row in snippetsGrid.Rows)
                row.Cells[@do.ColumnIndex].Value = this.selectAllState;

            this.selectAllState = !this.selectAllState;
            // Commits the pending cell edit so the new values reach the bound table.
            this.snippetsGrid.EndEdit();
        }
    }

    private void OnAddButtonClick(object a, System.EventArgs @do)
    {
        AddSearchTextRow();
    }

    private void OnNewNameKeyUp(object a, System.Windows.Forms.KeyEventArgs @do)
    {
        if (@do.KeyCode == Keys.Return || @do.KeyCode == System.Windows.Forms.Keys.Return)
            this.AddSearchTextRow();
    }

    /// <summary>
    /// Adds a row named after newNameTextBox's text with an empty snippet.
    /// </summary>
    public void AddSearchTextRow()
    {
        this.AddAndSelectRow(this.newNameTextBox.Text, "");
    }

    public void AddAndSelectRow(string a, string @do)
    {
        DataRowCollection drCol = (snippetsGrid.DataSource as DataTable).Rows;
        // The four values fill Name, KeyBool (true), Locked (false) and Snippet, in that column
        // order.
        drCol.Add(a, true, false, @do);

        // Selects the first row whose name matches exactly, case-sensitively. If the lookup filter
        // hides the new row, nothing matches, and newNameTextBox is neither cleared nor focus
        // moved.
        foreach (DataGridViewRow r in snippetsGrid.Rows)
            if (r.Cells["Name"].Value.ToString() == a)
            {
                snippetsGrid.CurrentCell = r.Cells["Name"];
                snippetTextBox.Focus();
                newNameTextBox.Text = "";
                break;
            }
    }

    /// <summary>
    /// Case-insensitive match via ToUpper. It marks the first matching Name cell selected without
    /// moving CurrentCell, and returns false when no row matches.
    /// </summary>
    public bool SelectRowByName(string a)
    {
        foreach (DataGridViewRow r in snippetsGrid.Rows)
            if (r.Cells["Name"].Value.ToString().ToUpper() == a.ToUpper())
            {
                r.Cells["Name"].Selected = true;
                snippetTextBox.Select();
                return true;
            }

        return false;
    }

    /// <summary>
    /// Writes the records chosen in SnippetSettingsForm to the dialog's path as UTF-16 XML. It
    /// returns without writing if the dialog is cancelled or nothing is selected.
    /// </summary>
    private void OnExportClick(object a, System.EventArgs @do)
    {
        using (SnippetSettingsForm dialog = new SnippetSettingsForm())
        {
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            IList<ProfileRecord> snippets = dialog.GetSelectedSnippets();
            if (snippets.Count == 0)
                return;
            using (XmlTextWriter xtw = new XmlTextWriter(dialog.GetPath(), System.Text.Encoding.Unicode))
            {
                xtw.WriteStartElement("SqlSnippets");
                foreach (ProfileRecord snippet in snippets)
                {
                    // No Created element is written, so importing this file later gives new groups
                    // an empty Created value.
                    xtw.WriteStartElement("SnippetGroup");
                    xtw.WriteStartElement("Name");
                    xtw.WriteString(snippet.GetTitle());
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("Snippet");
                    xtw.WriteString(snippet.GetCategory());
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("KeyBool");
                    xtw.WriteString(snippet.GetIsActive().ToString());
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("Code");
                    xtw.WriteString(snippet.GetNotes());
                    xtw.WriteEndElement();
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();
            }
            MessageBox.Show("Export Complete", "Trace");
        }
    }

    /// <summary>
    /// Merges the records chosen in SnippetManagerForm into the stored XML rather than the grid, so
    /// grid edits not yet applied are lost when LoadSnippets reloads below.
    /// </summary>
    private void OnImportClick(object a, System.EventArgs @do)
    {
        var document = XDocument.Parse(SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().SqlSnippets);
        using (SnippetManagerForm importForm = new SnippetManagerForm())
        {
            if (importForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            IList<ProfileRecord> importedRecords = importForm.GetSelectedSnippets();
            if (importedRecords.Count == 0)
                return;
            // Elements is evaluated lazily, so each lookup in the loop also sees groups added
            // earlier in it. A second imported record with the same name therefore updates the
            // group the first one created.
            var groups = document.Root.Elements("SnippetGroup");
            foreach (var record in importedRecords)
            {
                // The name match ignores case, and the stored Name then takes the imported
                // spelling; for example "MySel" replaces "mysel".
                var existingGroup = groups.Where(i => i.Element("Name").Value.ToLower() == record.GetTitle().ToLower()).FirstOrDefault();
                if (existingGroup != null)
                {
                    existingGroup.Element("Name").Value = record.GetTitle();
                    existingGroup.Element("Snippet").Value = record.GetCategory();
                    existingGroup.Element("KeyBool").Value = record.GetIsActive().ToString();
                    existingGroup.Element("Code").Value = record.GetNotes();
                    // An existing Created value is kept. Only a missing one is added as empty.
                    if (existingGroup.Element("Created") == null) existingGroup.Add(new XElement("Created") { Value = "" });
                }
                else
                {
                    var newSnippetGroup = new XElement("SnippetGroup");
                    newSnippetGroup.Add(new XElement("Name") { Value = record.GetTitle() });
                    newSnippetGroup.Add(new XElement("Snippet") { Value = record.GetCategory() });
                    newSnippetGroup.Add(new XElement("KeyBool") { Value = record.GetIsActive().ToString() });
                    newSnippetGroup.Add(new XElement("Code") { Value = record.GetNotes() });
                    newSnippetGroup.Add(new XElement("Created") { Value = "" });
                    document.Root.Add(newSnippetGroup);
                }
            }

            SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().SqlSnippets = document.ToString();
            // Unlike ApplySettings, import persists immediately by calling Save.
            SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.GetInstance().Save();

            LoadSnippets();

            MessageBox.Show("Import Complete", "SQL Snippets");
        }
    }

    /// <summary>
    /// Loads a blank page into the hidden browser, writes the generated HTML into it and opens the
    /// print preview dialog.
    /// </summary>
    private void OnExportPreviewClick(object a, System.EventArgs @do)
    {
        string html = null;
        previewBrowser.Navigate("about:blank");
        previewBrowser.Size = new System.Drawing.Size(800, 600);
        html = BuildHtml();
        void Show()
        {
            previewBrowser.Document.Write(html);
            // The title uses a 12-hour clock with an AM/PM marker.
            previewBrowser.Document.Title = "SQL Snippets - " + DateTime.Now.ToString("yyyy-MM-dd hh:mm tt");
            previewBrowser.ShowPrintPreviewDialog();
        }
        // Document can be null while the blank page is still loading; in that case the preview
        // is shown once loading completes.
        if (previewBrowser.Document == null)
        {
            // The handler is declared before it is assigned so the lambda can unsubscribe itself,
            // which makes it run for one completed load only.
            WebBrowserDocumentCompletedEventHandler handler = null;
            handler = (s, e) =>
            {
                previewBrowser.DocumentCompleted -= handler;
                Show();
            };
            previewBrowser.DocumentCompleted += handler;
            return;
        }
        Show();
    }

    /// <summary>
    /// Renders a header row plus one row per table row. Select sorts by Name on the table itself,
    /// so the result ignores the grid's current sort and the lookup filter, and it includes rows
    /// marked Locked.
    /// </summary>
    private string BuildHtml()
    {
        DataTable dataTable = snippetsGrid.DataSource as DataTable;
        System.IO.StringWriter tw = new System.IO.StringWriter();
        using (HtmlTextWriter hw = new HtmlTextWriter(tw))
        {
            hw.RenderBeginTag(HtmlTextWriterTag.Html);
            // HtmlTextWriter attaches attributes queued with AddAttribute to the next
            // RenderBeginTag. Each style call must therefore come just before the tag it styles;
            // the one after a Div styles the Strong inside it.
            hw.AddAttribute(HtmlTextWriterAttribute.Style, "border-collapse: collapse;");
            hw.RenderBeginTag(HtmlTextWriterTag.Table);
            hw.RenderBeginTag(HtmlTextWriterTag.Tr);

            hw.RenderBeginTag(HtmlTextWriterTag.Td);
            hw.RenderBeginTag(HtmlTextWriterTag.Div);
            hw.AddAttribute(HtmlTextWriterAttribute.Style, "text-align: left;");
            hw.RenderBeginTag(HtmlTextWriterTag.Strong);
            hw.Write("Name");
            hw.RenderEndTag();
            hw.RenderEndTag();
            hw.RenderEndTag();

            hw.RenderBeginTag(HtmlTextWriterTag.Td);
            hw.RenderBeginTag(HtmlTextWriterTag.Div);
            hw.AddAttribute(HtmlTextWriterAttribute.Style, "text-align: left;");
            hw.RenderBeginTag(HtmlTextWriterTag.Strong);
            hw.Write("Active");
            hw.RenderEndTag();
            hw.RenderEndTag();
            hw.RenderEndTag();

            hw.RenderBeginTag(HtmlTextWriterTag.Td);
            hw.RenderBeginTag(HtmlTextWriterTag.Div);
            hw.RenderBeginTag(HtmlTextWriterTag.Strong);
            hw.Write("Snippet");
            hw.RenderEndTag();
            hw.RenderEndTag();
            hw.RenderEndTag();

            hw.RenderBeginTag(HtmlTextWriterTag.Td);
            hw.RenderBeginTag(HtmlTextWriterTag.Div);
            hw.RenderBeginTag(HtmlTextWriterTag.Strong);
            hw.Write("Code");
            hw.RenderEndTag();
            hw.RenderEndTag();
            hw.RenderEndTag();

            hw.RenderEndTag();

            DataRow[] rows = dataTable.Select("", "Name");
            for (var i = 0; i < rows.Length; i = i + 1)
            {
                DataRow row = rows[i];
                hw.RenderBeginTag(HtmlTextWriterTag.Tr);
                // Style 0 falls through to the default branch of GetStyle, which gives the same
                // string as style 1.
                hw.AddAttribute(HtmlTextWriterAttribute.Style, GetStyle(0));
                hw.RenderBeginTag(HtmlTextWriterTag.Td);
                // User text goes through WriteEncodedText so markup characters are HTML-encoded.
                // The Active cell writes only True or False.
                hw.WriteEncodedText(row["Name"].ToString());
                hw.RenderEndTag();
                bool keybool = System.Convert.ToBoolean(row["KeyBool"]);
                hw.AddAttribute(HtmlTextWriterAttribute.Style, GetStyle((keybool) ? (1) : (2)));
                hw.RenderBeginTag(HtmlTextWriterTag.Td);
                hw.Write(keybool.ToString());
                hw.RenderEndTag();
                hw.AddAttribute(HtmlTextWriterAttribute.Style, GetStyle(3));
                hw.RenderBeginTag(HtmlTextWriterTag.Td);
                hw.RenderBeginTag(HtmlTextWriterTag.Code);
                hw.WriteEncodedText(row["Snippet"].ToString());
                hw.RenderEndTag();
                hw.RenderEndTag();
                hw.AddAttribute(HtmlTextWriterAttribute.Style, GetStyle(3));
                hw.RenderBeginTag(HtmlTextWriterTag.Td);
                hw.RenderBeginTag(HtmlTextWriterTag.Code);
                hw.WriteEncodedText(row["Code"].ToString());
                hw.RenderEndTag();
                hw.RenderEndTag();
                hw.RenderEndTag();
            }
            hw.RenderEndTag();
            hw.RenderEndTag();
        }

        return tw.ToString();
    }

    /// <summary>
    /// Maps 1 to the active style, 2 to the inactive style and 3 to the plain style used for code
    /// cells. Any other value gets the same string as 1.
    /// </summary>
    private string GetStyle(int a)
    {
        string style = null;
        if (a == 1) style = "background-color: #FFCCCC;border-width: 13px; font-weight: bold;text-align: left;padding-left: 5px;padding-right: 5px;border-width: 1px; border-color: #FF6600;";
        else if (a == 2) style = "background-color: #ECE9D8; top: 0px; font-weight: bold; cursor: hand;text-align: left;padding-left: 5px;padding-right: 5px; border-width: 1px; border-color: #CC6600;";
        else if (a == 3) style = "padding-left: 5px;padding-right: 5px;border-width: 1px; border-color: #CC6600;";
        else style = "background-color: #FFCCCC;border-width: 13px; font-weight: bold;text-align: left;padding-left: 5px;padding-right: 5px;border-width: 1px; border-color: #FF6600;";

        return style;
    }

    /// <summary>
    /// Saves the same HTML that the preview shows to a user-chosen file, prompting before
    /// overwriting.
    /// </summary>
    private void OnExportAllClick(object a, EventArgs @do)
    {
        using (SaveFileDialog sfd = new SaveFileDialog())
        {
            sfd.Title = "Multiple Snippets Export [SSMSToolsPack]";
            sfd.Filter = "All files (*.*)|*.*";
            sfd.RestoreDirectory = false;

            sfd.OverwritePrompt = true;
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            System.IO.File.WriteAllText(sfd.FileName, BuildHtml());
        }
    }

    private void OnLookupTextChanged(object a, EventArgs @do)
    {
        // Assumes the sender is a TextBox.
        var value = (a as TextBox).Text;
        // Escapes input for a DataView RowFilter LIKE pattern. Quotes are doubled, so O'Brien
        // becomes O''Brien; backslashes are doubled; and * is removed because it is a wildcard
        // there.
        value = value.Replace("'", "''").Replace("\\", "\\\\").Replace("*", "");

        DataTable dt = this.snippetsGrid.DataSource as DataTable;
        // Other characters, such as [ or %, can still form an invalid filter expression. In that
        // case the catch clears the filter and every row is shown.
        try
        {
            dt.DefaultView.RowFilter = "Name LIKE '%" + value + "%' OR Snippet LIKE '%" + value + "%' OR Code LIKE '%" + value + "%'";
        }
        catch { dt.DefaultView.RowFilter = ""; }

        // Shows the number of rows visible through the filtered default view. Empty input gives a
        // pattern matching every row.
        this.countLabel.Text = dt.DefaultView.Count.ToString();
    }

    private void OnEditorClick(object a, EventArgs b)
    {
        using (ReplacementTextsForm ce = new ReplacementTextsForm(this.packageContext))
        {
            ce.ShowDialog();
        }
    }

    /// <summary>
    /// Toggles a sort on the status column. Because false sorts before true, the first click's
    /// descending order lists active snippets first, and a second click reverses it.
    /// </summary>
    private void OnCreatedLabelClick(object a, EventArgs b)
    {
        var s = snippetsGrid.Columns["KeyBool"];
        if (snippetsGrid.SortedColumn == s && snippetsGrid.SortOrder == SortOrder.Descending)
            snippetsGrid.Sort(s, ListSortDirection.Ascending);
        else
            snippetsGrid.Sort(s, ListSortDirection.Descending);
    }

    /// <summary>
    /// Disposes the component container when called with true, before base disposal.
    /// </summary>
    protected override void Dispose(bool a)
    {
        if (a && (components != null))
            components.Dispose();

        base.Dispose(a);
    }

    /// <summary>
    /// Creates and lays out the controls and subscribes the grid, name box, button, label and
    /// lookup handlers above. It must run before LoadSnippets, which binds to these controls.
    /// </summary>
    private void InitializeComponent()
    {
        var headerStyle = new DataGridViewCellStyle();

        this.enabledCheckBox = new System.Windows.Forms.CheckBox();
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.snippetsGrid = new System.Windows.Forms.DataGridView();
        this.newNamePanel = new System.Windows.Forms.Panel();
        this.newNameTextBox = new System.Windows.Forms.TextBox();
        this.addButton = new System.Windows.Forms.Button();
        this.snippetTextBox = new System.Windows.Forms.RichTextBox();
        this.codePanel = new System.Windows.Forms.Panel();
        this.codeTextBox = new System.Windows.Forms.TextBox();
        this.dividerPanel = new System.Windows.Forms.Panel();
        this.codeLabel = new System.Windows.Forms.Label();
        this.createdPanel = new System.Windows.Forms.Panel();
        this.createdTextBox = new System.Windows.Forms.TextBox();
        this.createdLabel = new System.Windows.Forms.Label();
        this.insertLabel = new System.Windows.Forms.Label();
        this.findNameLabel = new System.Windows.Forms.Label();
        this.autocompletionRadioButton = new System.Windows.Forms.RadioButton();
        this.enterKeyRadioButton = new System.Windows.Forms.RadioButton();
        this.importButton = new System.Windows.Forms.Button();
        this.exportButton = new System.Windows.Forms.Button();
        this.exportAllButton = new System.Windows.Forms.Button();
        this.exportPreviewButton = new System.Windows.Forms.Button();
        this.previewBrowser = new System.Windows.Forms.WebBrowser();
        this.lookupTextBox = new System.Windows.Forms.TextBox();
        this.lookupLabel = new System.Windows.Forms.Label();
        this.countLabel = new System.Windows.Forms.Label();
        this.editorButton = new System.Windows.Forms.Button();

        ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.snippetsGrid)).BeginInit();
        this.newNamePanel.SuspendLayout();
        this.codePanel.SuspendLayout();
        this.createdPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // enabledCheckBox
        // 
        this.enabledCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.enabledCheckBox.AutoSize = true;
        this.enabledCheckBox.BackColor = System.Drawing.SystemColors.Control;
        this.enabledCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.enabledCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.enabledCheckBox.Location = new System.Drawing.Point(13, 14);
        this.enabledCheckBox.Name = "Enabled";
        this.enabledCheckBox.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
        this.enabledCheckBox.Size = new System.Drawing.Size(103, 17);
        this.enabledCheckBox.TabIndex = 12;
        this.enabledCheckBox.Text = "Enable Snippets";
        this.enabledCheckBox.UseVisualStyleBackColor = false;
        // 
        // splitContainer
        // 
        this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)));
        this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.splitContainer.Location = new System.Drawing.Point(7, 186);
        this.splitContainer.Margin = new System.Windows.Forms.Padding(2);
        this.splitContainer.Name = "SplitContainer1";
        // 
        // splitContainer.Panel1
        // 
        this.splitContainer.Panel1.Controls.Add(this.snippetsGrid);
        this.splitContainer.Panel1.Controls.Add(this.newNamePanel);
        // 
        // splitContainer.Panel2
        // 
        this.splitContainer.Panel2.Controls.Add(this.snippetTextBox);
        this.splitContainer.Panel2.Controls.Add(this.codePanel);
        this.splitContainer.Panel2.Controls.Add(this.createdPanel);
        this.splitContainer.Panel2.Controls.Add(this.insertLabel);
        this.splitContainer.Size = new System.Drawing.Size(466, 191);
        this.splitContainer.SplitterDistance = 188;
        this.splitContainer.SplitterWidth = 3;
        this.splitContainer.TabIndex = 88;
        // 
        // snippetsGrid
        // 
        this.snippetsGrid.AllowUserToAddRows = false;
        this.snippetsGrid.AllowUserToDeleteRows = false;
        this.snippetsGrid.AllowUserToResizeRows = false;
        this.snippetsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
        this.snippetsGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        this.snippetsGrid.BackgroundColor = System.Drawing.Color.White;
        this.snippetsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.snippetsGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
        this.snippetsGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;

        headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        headerStyle.BackColor = System.Drawing.SystemColors.Control;
        headerStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        headerStyle.ForeColor = System.Drawing.SystemColors.ControlText;
        headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.snippetsGrid.ColumnHeadersDefaultCellStyle = headerStyle;
        this.snippetsGrid.ColumnHeadersHeight = 4;
        this.snippetsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.snippetsGrid.Dock = DockStyle.Fill;
        this.snippetsGrid.EnableHeadersVisualStyles = false;
        this.snippetsGrid.GridColor = System.Drawing.Color.Black;
        this.snippetsGrid.Location = new System.Drawing.Point(0, 58);
        this.snippetsGrid.MultiSelect = false;
        this.snippetsGrid.Name = "Grid";
        this.snippetsGrid.RowHeadersVisible = false;
        this.snippetsGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.snippetsGrid.RowTemplate.Height = 4;
        this.snippetsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.snippetsGrid.Size = new System.Drawing.Size(186, 131);
        this.snippetsGrid.TabIndex = 1;
        this.snippetsGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellClick);
        // 
        // newNamePanel
        // 
        this.newNamePanel.BackColor = System.Drawing.Color.White;
        this.newNamePanel.Controls.Add(this.newNameTextBox);
        this.newNamePanel.Controls.Add(this.addButton);
        this.newNamePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.newNamePanel.Location = new System.Drawing.Point(0, 0);
        this.newNamePanel.Margin = new System.Windows.Forms.Padding(2);
        this.newNamePanel.Name = "SearchPanel";
        this.newNamePanel.Size = new System.Drawing.Size(186, 58);
        this.newNamePanel.TabIndex = 100;
        // 
        // newNameTextBox
        // 
        this.newNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.newNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.newNameTextBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.newNameTextBox.Location = new System.Drawing.Point(0, 0);
        this.newNameTextBox.Margin = new System.Windows.Forms.Padding(2);
        this.newNameTextBox.Name = "Search";
        this.newNameTextBox.Size = new System.Drawing.Size(122, 17);
        this.newNameTextBox.TabIndex = 100;
        this.newNameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnNewNameKeyUp);
        // 
        // addButton
        // 
        this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.addButton.BackColor = System.Drawing.SystemColors.Control;
        this.addButton.FlatAppearance.BorderSize = 0;
        this.addButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.addButton.Location = new System.Drawing.Point(128, -1);
        this.addButton.Margin = new System.Windows.Forms.Padding(2);
        this.addButton.Name = "Clear";
        this.addButton.Size = new System.Drawing.Size(56, 30);
        this.addButton.TabIndex = 103;
        this.addButton.Text = "Clear";
        this.addButton.UseVisualStyleBackColor = false;
        this.addButton.Click += new System.EventHandler(this.OnAddButtonClick);
        // 
        // snippetTextBox
        // 
        this.snippetTextBox.AcceptsTab = true;
        this.snippetTextBox.BackColor = System.Drawing.SystemColors.Window;
        this.snippetTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.snippetTextBox.DetectUrls = false;
        this.snippetTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.snippetTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.snippetTextBox.Location = new System.Drawing.Point(0, 72);
        this.snippetTextBox.Name = "Code";
        this.snippetTextBox.Size = new System.Drawing.Size(272, 58);
        this.snippetTextBox.TabIndex = 1;
        this.snippetTextBox.Text = "";
        this.snippetTextBox.WordWrap = false;
        // 
        // codePanel
        // 
        this.codePanel.Controls.Add(this.codeTextBox);
        this.codePanel.Controls.Add(this.dividerPanel);
        this.codePanel.Controls.Add(this.codeLabel);
        this.codePanel.Dock = DockStyle.Bottom;
        this.codePanel.Location = new System.Drawing.Point(0, 130);
        this.codePanel.Name = "EditorPanel";
        this.codePanel.Size = new System.Drawing.Size(272, 60);
        this.codePanel.TabIndex = 143;
        // 
        // codeTextBox
        // 
        this.codeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.codeTextBox.Dock = DockStyle.Fill;
        this.codeTextBox.Location = new System.Drawing.Point(0, 21);
        this.codeTextBox.Multiline = true;
        this.codeTextBox.Name = "Name";
        this.codeTextBox.Size = new System.Drawing.Size(272, 39);
        this.codeTextBox.TabIndex = 100;
        // 
        // dividerPanel
        // 
        this.dividerPanel.BackColor = System.Drawing.Color.Black;
        this.dividerPanel.Dock = DockStyle.Bottom;
        this.dividerPanel.Location = new System.Drawing.Point(0, 20);
        this.dividerPanel.Name = "Divider2";
        this.dividerPanel.Size = new System.Drawing.Size(272, 1);
        this.dividerPanel.TabIndex = 143;
        // 
        // codeLabel
        // 
        this.codeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.codeLabel.Dock = DockStyle.Top;
        this.codeLabel.Location = new System.Drawing.Point(0, 0);
        this.codeLabel.Name = "IsActive";
        this.codeLabel.Size = new System.Drawing.Size(272, 20);
        this.codeLabel.TabIndex = 88;
        this.codeLabel.Text = "Name";
        this.codeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // createdPanel
        // 
        this.createdPanel.Controls.Add(this.createdTextBox);
        this.createdPanel.Controls.Add(this.createdLabel);
        this.createdPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.createdPanel.Location = new System.Drawing.Point(0, 150);
        this.createdPanel.Name = "EditPanel";
        this.createdPanel.Size = new System.Drawing.Size(272, 22);
        this.createdPanel.TabIndex = 68;
        // 
        // createdTextBox
        // 
        this.createdTextBox.BackColor = System.Drawing.SystemColors.Control;
        this.createdTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.createdTextBox.Location = new System.Drawing.Point(197, 3);
        this.createdTextBox.Name = "Today";
        this.createdTextBox.ReadOnly = true;
        this.createdTextBox.Size = new System.Drawing.Size(75, 13);
        this.createdTextBox.TabIndex = 199;
        this.createdTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // createdLabel
        // 
        this.createdLabel.AutoSize = true;
        this.createdLabel.Location = new System.Drawing.Point(-1, 3);
        this.createdLabel.Name = "TodayLabel";
        this.createdLabel.Size = new System.Drawing.Size(26, 13);
        this.createdLabel.TabIndex = 143;
        this.createdLabel.Text = "Now";
        this.createdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.createdLabel.Click += new System.EventHandler(this.OnCreatedLabelClick);
        // 
        // insertLabel
        // 
        this.insertLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.insertLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.insertLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.insertLabel.Location = new System.Drawing.Point(0, 0);
        this.insertLabel.Name = "ValueLabel";
        this.insertLabel.Size = new System.Drawing.Size(272, 191);
        this.insertLabel.TabIndex = 98;
        this.insertLabel.Text = "Insert";
        this.insertLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // findNameLabel
        // 
        this.findNameLabel.AutoSize = true;
        this.findNameLabel.Location = new System.Drawing.Point(9, 10);
        this.findNameLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.findNameLabel.Name = "SnippetNameLabel";
        this.findNameLabel.Size = new System.Drawing.Size(74, 13);
        this.findNameLabel.TabIndex = 89;
        this.findNameLabel.Text = "Find Name:";
        // 
        // autocompletionRadioButton
        // 
        this.autocompletionRadioButton.AutoSize = true;
        this.autocompletionRadioButton.Checked = true;
        this.autocompletionRadioButton.Location = new System.Drawing.Point(103, 38);
        this.autocompletionRadioButton.Name = "KeyTab";
        this.autocompletionRadioButton.Size = new System.Drawing.Size(87, 17);
        this.autocompletionRadioButton.TabIndex = 90;
        this.autocompletionRadioButton.TabStop = true;
        this.autocompletionRadioButton.Text = "Autocompletion";
        this.autocompletionRadioButton.UseVisualStyleBackColor = true;
        // 
        // enterKeyRadioButton
        // 
        this.enterKeyRadioButton.AutoSize = true;
        this.enterKeyRadioButton.Location = new System.Drawing.Point(202, 38);
        this.enterKeyRadioButton.Name = "KeyEnter";
        this.enterKeyRadioButton.Size = new System.Drawing.Size(62, 17);
        this.enterKeyRadioButton.TabIndex = 1;
        this.enterKeyRadioButton.Text = "Enter Key";
        this.enterKeyRadioButton.UseVisualStyleBackColor = true;
        // 
        // importButton
        // 
        this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.importButton.Location = new System.Drawing.Point(203, 11);
        this.importButton.Margin = new System.Windows.Forms.Padding(2);
        this.importButton.Name = "Import";
        this.importButton.Size = new System.Drawing.Size(153, 204);
        this.importButton.TabIndex = 98;
        this.importButton.Text = "Batch Insert";
        this.importButton.UseVisualStyleBackColor = true;
        this.importButton.Click += new System.EventHandler(this.OnImportClick);
        // 
        // exportButton
        // 
        this.exportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.exportButton.Location = new System.Drawing.Point(205, 11);
        this.exportButton.Margin = new System.Windows.Forms.Padding(2);
        this.exportButton.Name = "Export";
        this.exportButton.Size = new System.Drawing.Size(153, 204);
        this.exportButton.TabIndex = 100;
        this.exportButton.Text = "Multiple Export";
        this.exportButton.UseVisualStyleBackColor = true;
        this.exportButton.Click += new System.EventHandler(this.OnExportClick);
        // 
        // exportAllButton
        // 
        this.exportAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.exportAllButton.Location = new System.Drawing.Point(206, 11);
        this.exportAllButton.Margin = new System.Windows.Forms.Padding(2);
        this.exportAllButton.Name = "ExportAll";
        this.exportAllButton.Size = new System.Drawing.Size(153, 204);
        this.exportAllButton.TabIndex = 103;
        this.exportAllButton.Text = "Export All";
        this.exportAllButton.UseVisualStyleBackColor = true;
        this.exportAllButton.Click += new System.EventHandler(this.OnExportAllClick);
        // 
        // exportPreviewButton
        // 
        this.exportPreviewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.exportPreviewButton.Location = new System.Drawing.Point(207, 11);
        this.exportPreviewButton.Margin = new System.Windows.Forms.Padding(2);
        this.exportPreviewButton.Name = "ExportPreview";
        this.exportPreviewButton.Size = new System.Drawing.Size(153, 204);
        this.exportPreviewButton.TabIndex = 88;
        this.exportPreviewButton.Text = "Export Preview";
        this.exportPreviewButton.UseVisualStyleBackColor = true;
        this.exportPreviewButton.Click += new System.EventHandler(this.OnExportPreviewClick);
        // 
        // previewBrowser
        // 
        this.previewBrowser.Location = new System.Drawing.Point(208, 209);
        this.previewBrowser.Margin = new System.Windows.Forms.Padding(2);
        this.previewBrowser.MinimumSize = new System.Drawing.Size(21, 16);
        this.previewBrowser.Name = "ValuesView";
        this.previewBrowser.Size = new System.Drawing.Size(138, 184);
        this.previewBrowser.TabIndex = 143;
        this.previewBrowser.Visible = false;
        // 
        // lookupTextBox
        // 
        this.lookupTextBox.Location = new System.Drawing.Point(210, 44);
        this.lookupTextBox.Name = "TodayValue";
        this.lookupTextBox.Size = new System.Drawing.Size(57, 20);
        this.lookupTextBox.TabIndex = 100;
        this.lookupTextBox.TextChanged += new System.EventHandler(this.OnLookupTextChanged);
        // 
        // lookupLabel
        // 
        this.lookupLabel.AutoSize = true;
        this.lookupLabel.Location = new System.Drawing.Point(9, 111);
        this.lookupLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lookupLabel.Name = "ValuesLabel";
        this.lookupLabel.Size = new System.Drawing.Size(113, 13);
        this.lookupLabel.TabIndex = 199;
        this.lookupLabel.Text = "Code Snippet Lookup:";
        // 
        // countLabel
        // 
        this.countLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.countLabel.Location = new System.Drawing.Point(72, 44);
        this.countLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.countLabel.Name = "Count";
        this.countLabel.Size = new System.Drawing.Size(204, 28);
        this.countLabel.TabIndex = 201;
        this.countLabel.Text = "0";
        this.countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // editorButton
        // 
        this.editorButton.Location = new System.Drawing.Point(168, 11);
        this.editorButton.Name = "Editor";
        this.editorButton.Size = new System.Drawing.Size(131, 204);
        this.editorButton.TabIndex = 199;
        this.editorButton.Text = "Editor";
        this.editorButton.UseVisualStyleBackColor = true;
        this.editorButton.Click += new System.EventHandler(this.OnEditorClick);
        // 
        // SnippetManagerForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(544, 403);
        this.Controls.Add(this.editorButton);
        this.Controls.Add(this.countLabel);
        this.Controls.Add(this.lookupLabel);
        this.Controls.Add(this.lookupTextBox);
        this.Controls.Add(this.exportAllButton);
        this.Controls.Add(this.exportButton);
        this.Controls.Add(this.exportPreviewButton);
        this.Controls.Add(this.importButton);
        this.Controls.Add(this.autocompletionRadioButton);
        this.Controls.Add(this.enterKeyRadioButton);
        this.Controls.Add(this.findNameLabel);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.enabledCheckBox);
        this.Controls.Add(this.previewBrowser);
        this.Name = "SnippetsForm";
        this.Text = "Snippets";
        this.Controls.SetChildIndex(this.previewBrowser, 0);
        this.Controls.SetChildIndex(this.enabledCheckBox, 0);
        this.Controls.SetChildIndex(this.splitContainer, 0);
        this.Controls.SetChildIndex(this.findNameLabel, 0);
        this.Controls.SetChildIndex(this.enterKeyRadioButton, 0);
        this.Controls.SetChildIndex(this.autocompletionRadioButton, 0);
        this.Controls.SetChildIndex(this.importButton, 0);
        this.Controls.SetChildIndex(this.exportPreviewButton, 0);
        this.Controls.SetChildIndex(this.exportButton, 0);
        this.Controls.SetChildIndex(this.exportAllButton, 0);
        this.Controls.SetChildIndex(this.lookupTextBox, 0);
        this.Controls.SetChildIndex(this.lookupLabel, 0);
        this.Controls.SetChildIndex(this.countLabel, 0);
        this.Controls.SetChildIndex(this.editorButton, 0);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
        this.splitContainer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.snippetsGrid)).EndInit();
        this.newNamePanel.ResumeLayout(false);
        this.newNamePanel.PerformLayout();
        this.codePanel.ResumeLayout(false);
        this.codePanel.PerformLayout();
        this.createdPanel.ResumeLayout(false);
        this.createdPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
