/*
 * Shows a topmost crash-report dialog for an exception. It collects a free-text description and a
 * contact, shows a grid of package rows, and shows a read-only text of the exception followed by
 * the loaded assemblies with their paths and file versions. The constructor fills these parts in
 * order, then asks UpdateClient for the latest version text and shows a warning if the running
 * assembly is older. Submitting turns everything into one XML element and posts it through
 * UpdateClient, and the form closes only if the post succeeds. The hint text works as a
 * placeholder: the Enter and Leave handlers swap it with an empty box, and the XML writes an empty
 * comment while the hint is still shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

public class CrashReportForm : Form
{
    /// <summary>
    /// Captured once when the form is built, so the date in the title and the Date element of the
    /// report always agree.
    /// </summary>
    private DateTime createdUtc = DateTime.UtcNow;
    /// <summary>
    /// The Enter and Leave handlers and BuildReportXml compare against this by equality to tell
    /// whether the user has typed anything.
    /// </summary>
    private string hintText;
    /// <summary>
    /// Set only after a successful version comparison. The Enter and Leave handlers use it to hide
    /// the warning while the user types and bring it back afterwards.
    /// </summary>
    private bool updateAvailable;
    private IContainer components;
    private Button sendButton;
    private Label assembliesTab;
    private Label warningLabel;
    protected DataGridView DataGrid;
    private DataGridViewCheckBoxColumn selectedColumn;
    private DataGridViewTextBoxColumn packageColumn;
    private DataGridViewTextBoxColumn versionColumn;
    protected TextBox ContactTextBox;
    protected TextBox DescriptionTextBox;
    private Label exceptionTab;
    private RichTextBox exceptionTextBox;
    private Panel exceptionPanel;
    private Label bugReportLabel;
    private Label contactLabel;
    private Panel bottomPanel;
    private Button cancelButton;

    public CrashReportForm(Exception exception)
        : this(exception, false)
    {
    }

    public CrashReportForm(Exception exception, bool hideInput)
    {
        updateAvailable = false;
        InitializeComponent();
        // Assigned before the description box is filled, replacing its designer text, so that
        // later equality checks against the hint succeed.
        hintText = "Paste screenshot (Ctrl + V)," + Environment.NewLine + "drag & drop files or folders here" + Environment.NewLine + "to send to the developer with description" + Environment.NewLine + "of the problem you have and system settings.";
        DescriptionTextBox.Text = hintText;
        ContactTextBox.Text = ApplicationState.mg;
        Text = Text + "   " + createdUtc.ToString("d MMM  yyyy");
        LoadPackages();
        BuildExceptionText(exception);
        if (hideInput)
        {
            bugReportLabel.Visible = false;
            DescriptionTextBox.Visible = false;
            contactLabel.Visible = false;
            warningLabel.Visible = false;
            ContactTextBox.Visible = false;
            sendButton.Visible = false;
        }
        try
        {
            var latestText = "";
            if (UpdateClient.Instance.FetchText(out latestText) != UpdateClient.CallResult.Succeeded)
                return;
            var latestVersion = new Version(latestText);
            var currentVersion = typeof(CrashReportForm).Assembly.GetName().Version;
            if (currentVersion >= latestVersion)
                return;
            warningLabel.Text = "You use an old version of Query Toolkit: " + Environment.NewLine + Environment.NewLine + "Your version    = " + currentVersion + Environment.NewLine + "Latest version = " + latestVersion + Environment.NewLine + Environment.NewLine + "http://downloads.example/querytoolkit";
            warningLabel.Visible = true;
            updateAvailable = true;
        }
        catch
        {
            warningLabel.Visible = false;
            updateAvailable = false;
        }
    }

    private void LoadPackages()
    {
        // Cells are filled by position: Package, Version and Title go into the first, second and
        // third grid columns in that order.
        foreach (DataRow row in ApplicationState.me.Rows)
            DataGrid.Rows.Add(row["Package"].ToString(), row["Version"].ToString(), row["Title"].ToString());
    }

    private void BuildExceptionText(Exception exception)
    {
        // The text for the exception comes first, then one block per qualifying assembly, sorted
        // by full name.
        var text = new StringBuilder(600).Append(ApplicationState.l(exception));
        text.AppendLine("Assemblies:");
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(x => x.FullName))
        {
            // Assemblies loaded from memory report an empty Location, and dynamic ones throw on
            // access. Both are skipped because FileVersionInfo below needs a file path.
            try
            {
                if (assembly.Location == "")
                    continue;
            }
            catch
            {
                continue;
            }
            try
            {
                // If the attribute cannot be read, the error is swallowed and the assembly falls
                // through to the name filter.
                var company = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute;
                if (company != null && company.Company != null && company.Company.ToUpper().Contains("SSMSTOOLS"))
                    continue;
            }
            catch
            {
            }
            var name = assembly.GetName();
            // Calling ToUpper makes the match case-insensitive. Full names match on a substring;
            // the simple name must match exactly.
            if (!(name.FullName.ToUpper().Contains("SSMSTOOLS") || name.FullName.ToUpper().Contains("SSMSBOOST") || name.FullName.ToUpper().Contains("SQLAUTOCOMPLETE") || name.FullName.ToUpper().Contains("SQL SMART FORMAT") || name.Name.ToUpper() == "SSMS_TOOLS"))
            {
                // Each block is the name, the indented full name, the path and the file version,
                // followed by a blank line.
                text.AppendLine(name.Name).Append("      ").AppendLine(name.FullName);
                var versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                text.Append("Path:          ").Append(versionInfo.FileName).AppendLine().Append("File version:  ").Append(versionInfo.FileVersion).AppendLine().AppendLine();
            }
        }
        exceptionTextBox.Text = text.ToString();
    }

    /// <summary>
    /// Returns true only for Succeeded. Every other result and any exception shows an error box and
    /// returns false, so the caller keeps the form open for another try.
    /// </summary>
    private bool SendReport(string report)
    {
        try
        {
            var result = UpdateClient.Instance.PostValue(report);
            if (result == UpdateClient.CallResult.Succeeded)
            {
                MessageBox.Show("Thanks for your report!", "Query Toolkit", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            if (result == UpdateClient.CallResult.Failed)
                MessageBox.Show("Sending the report failed!", "Report bug", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show("Sending failed!", "Query Toolkit", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Sending failed!" + Environment.NewLine + "Exception:" + ex.Message, "Query Toolkit", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return false;
    }

    private string BuildReportXml()
    {
        var settings = new XmlWriterSettings();
        // With no declaration, the result is a bare root element. The writer must be disposed by
        // the using block before ToString so its buffered output reaches the StringBuilder.
        settings.OmitXmlDeclaration = true;
        var xml = new StringBuilder();
        using (var writer = XmlWriter.Create(xml, settings))
        {
            writer.WriteStartElement("SSMSBugReport");
            writer.WriteElementString("Date", createdUtc.ToString("yyyy-MM-dd HH:mm:ss"));
            writer.WriteElementString("Contact", ContactTextBox.Text);
            writer.WriteElementString("Version", ApplicationState.mh.ToString());
            writer.WriteElementString("AddinPath", Assembly.GetExecutingAssembly().FullName);
            // A comment still holding the placeholder is sent as empty.
            writer.WriteElementString("Comment", DescriptionTextBox.Text == hintText ? "" : DescriptionTextBox.Text);
            writer.WriteElementString("Exception", exceptionTextBox.Text);
            WritePackages(writer);
            writer.WriteEndElement();
        }
        return xml.ToString();
    }

    private void WritePackages(XmlWriter writer)
    {
        writer.WriteStartElement("Packages");
        foreach (DataGridViewRow row in DataGrid.Rows)
        {
            // The element name is the second cell with dots removed, for example "Pkg.Core"
            // becomes "PkgCore". The value is the third cell only when the first cell is
            // "VSPackage"; otherwise the element is empty.
            string elementName = row.Cells[1].Value.ToString().Replace(".", "");
            string elementValue = "";
            if (row.Cells[0].Value.ToString() == "VSPackage")
                elementValue = row.Cells[2].Value.ToString();
            writer.WriteElementString(elementName, elementValue);
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// The warning label overlaps the description box, so it is hidden while the box has focus.
    /// </summary>
    private void OnDescriptionEnter(object sender, EventArgs e)
    {
        if (DescriptionTextBox.Text == hintText)
            DescriptionTextBox.Text = "";
        if (updateAvailable)
            warningLabel.Visible = false;
    }

    /// <summary>
    /// An emptied box gets the placeholder back, which keeps it out of the report through the
    /// comparison in BuildReportXml.
    /// </summary>
    private void OnDescriptionLeave(object sender, EventArgs e)
    {
        if (DescriptionTextBox.Text == "")
            DescriptionTextBox.Text = hintText;
        if (updateAvailable)
            warningLabel.Visible = true;
    }

    private void OnSendClick(object sender, EventArgs e)
    {
        if (SendReport(BuildReportXml()))
        {
            Close();
        }
    }

    /// <summary>
    /// The grid and the exception panel share the same bounds, so toggling their visibility
    /// switches the view, and the two tabs swap their colours.
    /// </summary>
    private void OnExceptionTabClick(object sender, EventArgs e)
    {
        DataGrid.Visible = true;
        assembliesTab.BackColor = Color.White;
        exceptionTab.BackColor = ApplicationState.mc;
        exceptionPanel.Visible = false;
        assembliesTab.ForeColor = ApplicationState.mc;
        exceptionTab.ForeColor = Color.White;
    }

    /// <summary>
    /// This is the reverse of the other tab handler: the grid is hidden, the panel is shown and the
    /// colours are swapped back.
    /// </summary>
    private void OnAssembliesTabClick(object sender, EventArgs e)
    {
        DataGrid.Visible = false;
        assembliesTab.BackColor = ApplicationState.mc;
        exceptionTab.BackColor = Color.White;
        exceptionPanel.Visible = true;
        assembliesTab.ForeColor = Color.White;
        exceptionTab.ForeColor = ApplicationState.mc;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// BeginInit/EndInit and Suspend/ResumeLayout wrap the property setup so the grid and layout
    /// are recalculated once. The check column stores the strings "1" and "0". CancelButton lets
    /// Esc close the form with DialogResult.Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
        sendButton = new Button();
        assembliesTab = new Label();
        warningLabel = new Label();
        DataGrid = new DataGridView();
        selectedColumn = new DataGridViewCheckBoxColumn();
        packageColumn = new DataGridViewTextBoxColumn();
        versionColumn = new DataGridViewTextBoxColumn();
        ContactTextBox = new TextBox();
        DescriptionTextBox = new TextBox();
        exceptionTab = new Label();
        exceptionTextBox = new RichTextBox();
        exceptionPanel = new Panel();
        bugReportLabel = new Label();
        contactLabel = new Label();
        bottomPanel = new Panel();
        cancelButton = new Button();
        ((ISupportInitialize)DataGrid).BeginInit();
        exceptionPanel.SuspendLayout();
        SuspendLayout();
        sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        sendButton.BackColor = SystemColors.Control;
        sendButton.FlatAppearance.BorderColor = Color.Black;
        sendButton.Font = new Font("Segoe UI", 8.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
        sendButton.ForeColor = SystemColors.ControlText;
        sendButton.Location = new Point(191, 192);
        sendButton.Margin = new Padding(2);
        sendButton.Name = "BtnSend";
        sendButton.Size = new Size(98, 103);
        sendButton.TabIndex = 0;
        sendButton.Text = "&Submit && Close";
        sendButton.UseVisualStyleBackColor = false;
        sendButton.Click += OnSendClick;
        assembliesTab.AutoSize = true;
        assembliesTab.BackColor = Color.FromArgb(0, 106, 197);
        assembliesTab.BorderStyle = BorderStyle.FixedSingle;
        assembliesTab.ForeColor = Color.White;
        assembliesTab.Location = new Point(12, 12);
        assembliesTab.Margin = new Padding(2, 0, 2, 0);
        assembliesTab.Name = "BtnAssemblies";
        assembliesTab.Padding = new Padding(6, 3, 6, 3);
        assembliesTab.Size = new Size(105, 13);
        assembliesTab.TabIndex = 2;
        assembliesTab.Text = "AssembliesBug Report";
        assembliesTab.Click += OnAssembliesTabClick;
        warningLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        warningLabel.BackColor = Color.DarkRed;
        warningLabel.BorderStyle = BorderStyle.FixedSingle;
        warningLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        warningLabel.ForeColor = Color.White;
        warningLabel.Location = new Point(193, 148);
        warningLabel.Name = "LblWarning";
        warningLabel.Size = new Size(194, 195);
        warningLabel.TabIndex = 7;
        warningLabel.Text = "There is a new version of Query Toolkit";
        warningLabel.TextAlign = ContentAlignment.MiddleCenter;
        warningLabel.Visible = false;
        DataGrid.AllowUserToAddRows = false;
        DataGrid.AllowUserToDeleteRows = false;
        DataGrid.AllowUserToResizeRows = false;
        DataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        DataGrid.BackgroundColor = Color.White;
        DataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        headerStyle.BackColor = SystemColors.Control;
        headerStyle.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        headerStyle.ForeColor = SystemColors.WindowText;
        headerStyle.SelectionBackColor = SystemColors.Highlight;
        headerStyle.SelectionForeColor = SystemColors.HighlightText;
        headerStyle.WrapMode = DataGridViewTriState.True;
        DataGrid.ColumnHeadersDefaultCellStyle = headerStyle;
        DataGrid.ColumnHeadersHeight = 30;
        DataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        DataGrid.Columns.AddRange(new DataGridViewColumn[] { selectedColumn, packageColumn, versionColumn });
        DataGrid.EnableHeadersVisualStyles = false;
        DataGrid.GridColor = Color.White;
        DataGrid.Location = new Point(12, 32);
        DataGrid.Name = "Tab2";
        DataGrid.RowHeadersVisible = false;
        DataGrid.RowTemplate.Height = 30;
        DataGrid.Size = new Size(196, 197);
        DataGrid.TabIndex = 3;
        selectedColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        selectedColumn.FalseValue = "0";
        selectedColumn.HeaderText = "";
        selectedColumn.Name = "";
        selectedColumn.Resizable = DataGridViewTriState.True;
        selectedColumn.TrueValue = "1";
        selectedColumn.Width = 15;
        packageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        packageColumn.HeaderText = "Package";
        packageColumn.Name = "Package";
        packageColumn.ReadOnly = true;
        packageColumn.Width = 103;
        versionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        versionColumn.HeaderText = "Version";
        versionColumn.Name = "Version";
        versionColumn.ReadOnly = true;
        ContactTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        ContactTextBox.BorderStyle = BorderStyle.FixedSingle;
        ContactTextBox.Font = new Font("Segoe UI", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        ContactTextBox.Location = new Point(193, 199);
        ContactTextBox.Name = "TxtContact";
        ContactTextBox.Size = new Size(200, 153);
        ContactTextBox.TabIndex = 4;
        DescriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        DescriptionTextBox.BorderStyle = BorderStyle.FixedSingle;
        DescriptionTextBox.Font = new Font("Segoe UI", 8.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
        DescriptionTextBox.Location = new Point(193, 32);
        DescriptionTextBox.Margin = new Padding(2);
        DescriptionTextBox.Multiline = true;
        DescriptionTextBox.Name = "TxtComment";
        DescriptionTextBox.Size = new Size(194, 201);
        DescriptionTextBox.TabIndex = 2;
        DescriptionTextBox.Text = "Thanks for your bug report, I will try to fix it as soon as possible.";
        DescriptionTextBox.Enter += OnDescriptionEnter;
        DescriptionTextBox.Leave += OnDescriptionLeave;
        exceptionTab.AutoSize = true;
        exceptionTab.BackColor = Color.White;
        exceptionTab.BorderStyle = BorderStyle.FixedSingle;
        exceptionTab.ForeColor = Color.FromArgb(0, 106, 197);
        exceptionTab.Location = new Point(92, 12);
        exceptionTab.Margin = new Padding(2, 0, 2, 0);
        exceptionTab.Name = "BtnProblem";
        exceptionTab.Padding = new Padding(6, 3, 6, 3);
        exceptionTab.Size = new Size(126, 13);
        exceptionTab.TabIndex = 12;
        exceptionTab.Text = "Exception";
        exceptionTab.Click += OnExceptionTabClick;
        exceptionTextBox.BackColor = SystemColors.Window;
        exceptionTextBox.BorderStyle = BorderStyle.None;
        exceptionTextBox.DetectUrls = false;
        exceptionTextBox.Dock = DockStyle.Fill;
        exceptionTextBox.Font = new Font("Courier New", 7.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
        exceptionTextBox.Location = new Point(0, 0);
        exceptionTextBox.Margin = new Padding(2);
        exceptionTextBox.Name = "TxtException";
        exceptionTextBox.ReadOnly = true;
        exceptionTextBox.Size = new Size(202, 203);
        exceptionTextBox.TabIndex = 13;
        exceptionTextBox.Text = "";
        exceptionTextBox.WordWrap = false;
        exceptionPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        exceptionPanel.BackColor = Color.White;
        exceptionPanel.BorderStyle = BorderStyle.FixedSingle;
        exceptionPanel.Controls.Add(exceptionTextBox);
        exceptionPanel.Controls.Add(cancelButton);
        exceptionPanel.Location = new Point(12, 32);
        exceptionPanel.Margin = new Padding(2);
        exceptionPanel.Name = "PnlException";
        exceptionPanel.Size = new Size(196, 197);
        exceptionPanel.TabIndex = 14;
        bugReportLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        bugReportLabel.AutoSize = true;
        bugReportLabel.BackColor = Color.FromArgb(0, 106, 197);
        bugReportLabel.BorderStyle = BorderStyle.FixedSingle;
        bugReportLabel.ForeColor = Color.White;
        bugReportLabel.Location = new Point(193, 12);
        bugReportLabel.Margin = new Padding(2, 0, 2, 0);
        bugReportLabel.Name = "LblBugReport";
        bugReportLabel.Padding = new Padding(6, 3, 6, 3);
        bugReportLabel.Size = new Size(204, 13);
        bugReportLabel.TabIndex = 15;
        bugReportLabel.Text = "Bug Report";
        contactLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        contactLabel.AutoSize = true;
        contactLabel.BackColor = Color.FromArgb(0, 106, 197);
        contactLabel.BorderStyle = BorderStyle.FixedSingle;
        contactLabel.ForeColor = Color.White;
        contactLabel.Location = new Point(193, 205);
        contactLabel.Margin = new Padding(2, 0, 2, 0);
        contactLabel.Name = "LblContact";
        contactLabel.Padding = new Padding(6, 3, 6, 3);
        contactLabel.Size = new Size(206, 13);
        contactLabel.TabIndex = 16;
        contactLabel.Text = "Contact";
        bottomPanel.BackColor = Color.FromArgb(0, 106, 197);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.Location = new Point(0, 207);
        bottomPanel.Margin = new Padding(2);
        bottomPanel.Name = "PnlBottom";
        bottomPanel.Size = new Size(208, 5);
        bottomPanel.TabIndex = 209;
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatAppearance.BorderColor = Color.Black;
        cancelButton.Font = new Font("Segoe UI", 8.5F, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(210, 211);
        cancelButton.Margin = new Padding(2);
        cancelButton.Name = "BtnCancel";
        cancelButton.Size = new Size(212, 14);
        cancelButton.TabIndex = 14;
        cancelButton.TabStop = false;
        cancelButton.Text = "&Cancel";
        cancelButton.UseVisualStyleBackColor = false;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(208, 213);
        Controls.Add(bottomPanel);
        Controls.Add(contactLabel);
        Controls.Add(bugReportLabel);
        Controls.Add(exceptionTab);
        Controls.Add(assembliesTab);
        Controls.Add(ContactTextBox);
        Controls.Add(warningLabel);
        Controls.Add(sendButton);
        Controls.Add(DescriptionTextBox);
        Controls.Add(exceptionPanel);
        Controls.Add(DataGrid);
        Margin = new Padding(2);
        MinimumSize = new Size(214, 179);
        Name = "BugReport";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "BugReport";
        TopMost = true;
        ((ISupportInitialize)DataGrid).EndInit();
        exceptionPanel.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
