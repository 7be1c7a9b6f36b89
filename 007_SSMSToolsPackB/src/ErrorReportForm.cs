/*
 * Shows an error report window for an exception. The constructor fills an environment grid and an
 * error text with the exception and details of loaded assemblies, then checks whether a newer
 * version exists. When the user clicks Send, the comment, contact, error text and grid rows are
 * written into an XML fragment and passed to ServiceClient. The form closes only when the service
 * reports success. Two clickable labels switch between the error panel and the grid, which occupy
 * the same rectangle. The creation time is captured once and reused in the title and the report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;

public class ErrorReportForm : Form
{
    /// <summary>
    /// Captured once when the form is created, so the title suffix and the DateTimeCollected
    /// element carry the same UTC instant.
    /// </summary>
    DateTime reportTime = DateTime.UtcNow;
    /// <summary>
    /// Placeholder text for the comment box; the focus handlers and BuildReportXml compare against
    /// it by value to tell an untouched box from a real comment.
    /// </summary>
    private string defaultComment;
    /// <summary>
    /// Set only after the version check found a newer release; the comment focus handlers restore
    /// the notice only when it is true.
    /// </summary>
    private bool showUpdateNotice;

    private IContainer components;
    private Button sendButton;
    private Label errorTabLabel;
    private Label updateNoticeLabel;
    protected DataGridView detailsGrid;
    private DataGridViewCheckBoxColumn includeColumn;
    private DataGridViewTextBoxColumn nameColumn;
    private DataGridViewTextBoxColumn valueColumn;
    protected TextBox contactBox;
    protected TextBox commentBox;
    private Label detailsTabLabel;
    private RichTextBox errorTextBox;
    private Panel errorPanel;
    private Label commentLabel;
    private Label contactLabel;
    private Panel bottomStripPanel;
    private Button closeButton;

    public ErrorReportForm(Exception exception)
       : this(exception, false)
    {
    }

    public ErrorReportForm(Exception exception, Boolean viewOnly)
    {
        showUpdateNotice = false;

        // Controls must exist before any of the lines below assign their text or visibility.
        InitializeComponent();

        defaultComment = "Please describe what you were doing when the error occurred." + Environment.NewLine
            + "Steps to reproduce the problem help a lot." + Environment.NewLine
            + "Leave your e-mail below if you would like a reply." + Environment.NewLine
            + "Thank you!";

        commentBox.Text = defaultComment;
        contactBox.Text = q.lz;

        // Appends the UTC creation time as 14 digits, from year down to seconds.
        Text += " - " + reportTime.ToString("yyyyMMddHHmmss");

        FillEnvironmentGrid();

        FillErrorText(exception);

        // In view-only mode the input controls and Send button are hidden, so the report can be
        // read but not sent.
        if (viewOnly)
        {
            commentLabel.Visible = false;
            commentBox.Visible = false;
            contactLabel.Visible = false;
            updateNoticeLabel.Visible = false;
            contactBox.Visible = false;
            sendButton.Visible = false;
        }

        // The version check runs last, so an early return or a failure here leaves the rest of the
        // form already set up.
        try
        {
            String latestVersionText;
            if (ServiceClient.Instance.DownloadVersionInfo(out latestVersionText) != ServiceClient.ServiceResult.Success)
            {
                return;
            }
            // Version parsing throws on malformed text; the catch below then keeps the notice
            // hidden.
            var latestVersion = new Version(latestVersionText);
            var currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
            if (currentVersion < latestVersion)
            {
                updateNoticeLabel.Text = "A newer version of SolroFen is available" + Environment.NewLine
                    + Environment.NewLine + "Current version: " + currentVersion
                    + Environment.NewLine + "Available version: " + latestVersion
                    + Environment.NewLine + Environment.NewLine + "Please upgrade via https://solrofen.com";
                updateNoticeLabel.Visible = true;
                showUpdateNotice = true;
            }
        }
        catch (Exception)
        {
            updateNoticeLabel.Visible = false;
            showUpdateNotice = false;
        }
    }

    private void FillEnvironmentGrid()
    {
        // Values are copied as strings in Include, Name, Value order, matching the grid's column
        // order that WriteEnvironment reads back by index.
        foreach (DataRow row in q.lx.Rows)
        {
            DataRow detail = row;
            detailsGrid.Rows.Add(
                detail["Include"].ToString(),
                detail["Name"].ToString(),
                detail["Value"].ToString());
        }
    }

    private void FillErrorText(Exception exception)
    {

        FileVersionInfo versionInfo;
        StringBuilder text = new StringBuilder(300);

        // The exception text comes first, followed by one block per assembly that passes the
        // filters below.
        text.Append(q.l(exception));
        text.AppendLine("Loaded Assemblies: ");

        // Sorting by full name gives the list a fixed order that does not depend on load order.
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(item => item.FullName))
        {
            // Location throws for dynamic assemblies and is empty for ones loaded from memory;
            // both are skipped because the file version lookup below needs a path.
            try
            {
                if (String.IsNullOrEmpty(assembly.Location))
                {
                    continue;
                }
            }
            catch
            {
                continue;
            }
            // An assembly whose company attribute contains the excluded marker is skipped; if
            // reading attributes fails, the error is ignored and the assembly stays in the list.
            try
            {
                var company = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
                    assembly, typeof(AssemblyCompanyAttribute), false);
                if (company != null)
                {
                    if (company.Company != null)
                    {
                        if (company.Company.ToUpper().Contains("ICSHARPCODE"))
                        {
                            continue;
                        }
                    }
                }
            }
            catch
            {
            }

            var assemblyName = assembly.GetName();
            // Names are upper-cased first, so these substring checks ignore case; the last check
            // matches the simple name exactly instead.
            if (!assemblyName.FullName.ToUpper().Contains("ICSHARPCODE"))
            {
                if (!assemblyName.FullName.ToUpper().Contains("MICROSOFT"))
                {
                    if (!assemblyName.FullName.ToUpper().Contains("CHART"))
                    {
                        if (!assemblyName.FullName.ToUpper().Contains("MSTEAP"))
                        {
                            if (!(assemblyName.Name.ToUpper() == "SSMS"))
                            {
                                text.AppendLine(assemblyName.Name)
                                    .Append("Full Name: ").AppendLine(assemblyName.FullName);

                                // Reads file version info from disk at the assembly's location,
                                // which the earlier check ensured is not empty.
                                versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                                text.Append("Location: ").Append(versionInfo.FileName).AppendLine()
                                    .Append("Version: ").Append(versionInfo.FileVersion).AppendLine()
                                    .AppendLine();

                            }
                        }
                    }
                }
            }
        }

        errorTextBox.Text = text.ToString();
    }

    /// <summary>
    /// Returns true only on ServiceResult.Success. Every other result, and any exception, shows a
    /// message box and returns false, so the caller keeps the form open for a retry.
    /// </summary>
    private Boolean SendReport(string report)
    {
        try
        {
            switch (ServiceClient.Instance.SendRegistration(report))
            {
                case ServiceClient.ServiceResult.Success:
                    MessageBox.Show("Thank you for reporting the issue! It was successfully submitted and will be analyzed as soon as possible. You can check the status of this bug report on our website.", "SolroFen - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                case ServiceClient.ServiceResult.Failure:
                    MessageBox.Show("Sorry, we could not get the response back from our server. Please retry again later. If issues persist, please let us know.", "SolroFen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                default:
                    MessageBox.Show("Very strange, we have no idea what happened. Please retry again later. If issues persist, please let us know.", "SolroFen - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }
        catch (Exception error)
        {
            MessageBox.Show("Error reporting to server: " + Environment.NewLine + "Error: " + error.Message, "SolroFen - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        return false;
    }

    /// <summary>
    /// Builds an XML fragment under a single root element; OmitXmlDeclaration drops the header
    /// line.
    /// </summary>
    private String BuildReportXml()
    {
        var sb = new StringBuilder();
        var settings = new XmlWriterSettings
        {
            OmitXmlDeclaration = true
        };

        // Disposing the writer at the end of the using block flushes it, so sb is read only after
        // that.
        using (var writer = XmlWriter.Create(sb, settings))
        {
            writer.WriteStartElement("SolroFen-Report");

            writer.WriteElementString("DateTimeCollected", reportTime.ToString("yyyy-MM-dd HH:mm:ss"));
            writer.WriteElementString("useremail", this.contactBox.Text);
            writer.WriteElementString("OperatingSystem", q.ma.ToString());
            writer.WriteElementString("Versions", Assembly.GetExecutingAssembly().FullName);
            // An untouched placeholder is sent as an empty comment.
            writer.WriteElementString("usercomments", this.commentBox.Text == defaultComment ? "" : this.commentBox.Text);
            writer.WriteElementString("error", this.errorTextBox.Text);

            this.WriteEnvironment(writer);

            writer.WriteEndElement();
        }

        return sb.ToString();
    }

    /// <summary>
    /// Writes one child element per grid row, named after the row's name cell with the marker
    /// sequence removed; XmlWriter throws if the result is not a valid XML name.
    /// </summary>
    private void WriteEnvironment(XmlWriter writer)
    {
        String value, name;

        writer.WriteStartElement("SolroFen-Environment");
        foreach (DataGridViewRow row in detailsGrid.Rows)
        {
            // Reset for each row, so a row whose first cell does not match the marker is written
            // as an empty element instead of carrying the previous value.
            value = "";

            name = row.Cells[1].Value.ToString().Replace("@@@@", "");
            if (row.Cells[0].Value.ToString() == "@@@")
            {
                value = row.Cells[2].Value.ToString();
            }

            writer.WriteElementString(name, value);
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Clears the placeholder on entry. The update notice at (584,150) lies inside the comment
    /// box's area (584,32 to 872,362), so it is hidden while the user types.
    /// </summary>
    private void OnCommentEnter(Object sender, EventArgs e)
    {
        if (commentBox.Text == defaultComment)
        {
            commentBox.Text = "";
        }

        if (showUpdateNotice)
        {
            updateNoticeLabel.Visible = false;
        }
    }

    /// <summary>
    /// Restores the placeholder if the box is left empty, and brings the notice back only when the
    /// version check showed it.
    /// </summary>
    private void OnCommentLeave(Object sender, EventArgs e)
    {
        if (commentBox.Text == "")
        {
            commentBox.Text = defaultComment;
        }

        if (showUpdateNotice)
        {
            updateNoticeLabel.Visible = true;
        }
    }

    /// <summary>
    /// The report is rebuilt on every click, so a retry after a failed send picks up any edits.
    /// </summary>
    private void OnSendClick(Object sender, EventArgs e)
    {
        var report = BuildReportXml();
        if (SendReport(report))
        {
            Close();
        }
    }

    /// <summary>
    /// The grid and errorPanel share location (12,32) and size 560x504, so showing one and hiding
    /// the other switches tabs; the two labels swap colours to mark the active one.
    /// </summary>
    private void OnDetailsTabClick(Object sender, EventArgs e)
    {
        detailsGrid.Visible = true;
        detailsTabLabel.ForeColor = Color.White;
        detailsTabLabel.BackColor = q.lv;
        errorPanel.Visible = false;
        errorTabLabel.ForeColor = q.lv;
        errorTabLabel.BackColor = Color.White;
    }

    /// <summary>
    /// Mirror of OnDetailsTabClick, bringing the error text back to the front.
    /// </summary>
    private void OnErrorTabClick(Object sender, EventArgs e)
    {
        detailsGrid.Visible = false;
        detailsTabLabel.ForeColor = q.lv;
        detailsTabLabel.BackColor = Color.White;
        errorPanel.Visible = true;
        errorTabLabel.ForeColor = Color.White;
        errorTabLabel.BackColor = q.lv;
    }

    protected override void Dispose(bool disposing)
    {
        // Releases the designer container only on an explicit dispose, then lets the base form
        // free its controls.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out all controls. errorPanel is added to Controls before detailsGrid, so it
    /// sits in front and the error tab shows first. closeButton is the form's CancelButton with
    /// DialogResult.Cancel, so Escape or a click closes the form. Grid columns are added in
    /// include, name, value order, which the rest of the class relies on.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
        this.sendButton = new Button();
        this.errorTabLabel = new Label();
        this.updateNoticeLabel = new Label();
        this.detailsGrid = new DataGridView();
        this.includeColumn = new DataGridViewCheckBoxColumn();
        this.nameColumn = new DataGridViewTextBoxColumn();
        this.valueColumn = new DataGridViewTextBoxColumn();
        this.contactBox = new TextBox();
        this.commentBox = new TextBox();
        this.detailsTabLabel = new Label();
        this.errorTextBox = new RichTextBox();
        this.errorPanel = new Panel();
        this.commentLabel = new Label();
        this.contactLabel = new Label();
        this.bottomStripPanel = new Panel();
        this.closeButton = new Button();
        ((ISupportInitialize)this.detailsGrid).BeginInit();
        this.errorPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // sendButton
        // 
        this.sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.sendButton.BackColor = SystemColors.Control;
        this.sendButton.FlatAppearance.BorderColor = Color.Black;
        this.sendButton.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.sendButton.ForeColor = SystemColors.ControlText;
        this.sendButton.Location = new Point(752, 504);
        this.sendButton.Margin = new Padding(2);
        this.sendButton.Name = "sendButton";
        this.sendButton.Size = new Size(120, 30);
        this.sendButton.TabIndex = 0;
        this.sendButton.Text = "Send";
        this.sendButton.UseVisualStyleBackColor = false;
        this.sendButton.Click += new EventHandler(this.OnSendClick);
        // 
        // errorTabLabel
        // 
        this.errorTabLabel.AutoSize = true;
        this.errorTabLabel.BackColor = Color.FromArgb(0, 122, 204);
        this.errorTabLabel.BorderStyle = BorderStyle.FixedSingle;
        this.errorTabLabel.ForeColor = Color.White;
        this.errorTabLabel.Location = new Point(12, 12);
        this.errorTabLabel.Margin = new Padding(2, 0, 2, 0);
        this.errorTabLabel.Name = "errorTabLabel";
        this.errorTabLabel.Padding = new Padding(6, 3, 6, 3);
        this.errorTabLabel.Size = new Size(104, 21);
        this.errorTabLabel.TabIndex = 2;
        this.errorTabLabel.Text = "Error details";
        this.errorTabLabel.Click += new EventHandler(this.OnErrorTabClick);
        // 
        // updateNoticeLabel
        // 
        this.updateNoticeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        this.updateNoticeLabel.BackColor = Color.DarkRed;
        this.updateNoticeLabel.BorderStyle = BorderStyle.FixedSingle;
        this.updateNoticeLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.updateNoticeLabel.ForeColor = Color.White;
        this.updateNoticeLabel.Location = new Point(584, 150);
        this.updateNoticeLabel.Name = "updateNoticeLabel";
        this.updateNoticeLabel.Size = new Size(288, 120);
        this.updateNoticeLabel.TabIndex = 7;
        this.updateNoticeLabel.Text = "A newer version is available";
        this.updateNoticeLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.updateNoticeLabel.Visible = false;
        // 
        // detailsGrid
        // 
        this.detailsGrid.AllowUserToAddRows = false;
        this.detailsGrid.AllowUserToDeleteRows = false;
        this.detailsGrid.AllowUserToResizeRows = false;
        this.detailsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.detailsGrid.BackgroundColor = Color.White;
        this.detailsGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        headerCellStyle.BackColor = SystemColors.Control;
        headerCellStyle.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        headerCellStyle.ForeColor = SystemColors.WindowText;
        headerCellStyle.SelectionBackColor = SystemColors.Highlight;
        headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
        headerCellStyle.WrapMode = DataGridViewTriState.True;
        this.detailsGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
        this.detailsGrid.ColumnHeadersHeight = 24;
        this.detailsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.detailsGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.includeColumn,
            this.nameColumn,
            this.valueColumn});
        this.detailsGrid.EnableHeadersVisualStyles = false;
        this.detailsGrid.GridColor = Color.White;
        this.detailsGrid.Location = new Point(12, 32);
        this.detailsGrid.Name = "detailsGrid";
        this.detailsGrid.RowHeadersVisible = false;
        this.detailsGrid.RowTemplate.Height = 24;
        this.detailsGrid.Size = new Size(560, 504);
        this.detailsGrid.TabIndex = 3;
        // 
        // includeColumn
        // 
        this.includeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.includeColumn.FalseValue = "False";
        this.includeColumn.HeaderText = "Send";
        this.includeColumn.Name = "Send";
        this.includeColumn.Resizable = DataGridViewTriState.True;
        this.includeColumn.TrueValue = "True";
        this.includeColumn.Width = 50;
        // 
        // nameColumn
        // 
        this.nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        this.nameColumn.HeaderText = "Name";
        this.nameColumn.Name = "nameColumn";
        this.nameColumn.ReadOnly = true;
        this.nameColumn.Width = 180;
        // 
        // valueColumn
        // 
        this.valueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.valueColumn.HeaderText = "Value";
        this.valueColumn.Name = "valueColumn";
        this.valueColumn.ReadOnly = true;
        // 
        // contactBox
        // 
        this.contactBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.contactBox.BorderStyle = BorderStyle.FixedSingle;
        this.contactBox.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.contactBox.Location = new Point(584, 396);
        this.contactBox.Name = "contactBox";
        this.contactBox.Size = new Size(286, 27);
        this.contactBox.TabIndex = 4;
        // 
        // commentBox
        // 
        this.commentBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        this.commentBox.BorderStyle = BorderStyle.FixedSingle;
        this.commentBox.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.commentBox.Location = new Point(584, 32);
        this.commentBox.Margin = new Padding(2);
        this.commentBox.Multiline = true;
        this.commentBox.Name = "commentBox";
        this.commentBox.Size = new Size(288, 330);
        this.commentBox.TabIndex = 2;
        this.commentBox.Text = "Comments";
        this.commentBox.Enter += new EventHandler(this.OnCommentEnter);
        this.commentBox.Leave += new EventHandler(this.OnCommentLeave);
        // 
        // detailsTabLabel
        // 
        this.detailsTabLabel.AutoSize = true;
        this.detailsTabLabel.BackColor = Color.White;
        this.detailsTabLabel.BorderStyle = BorderStyle.FixedSingle;
        this.detailsTabLabel.ForeColor = Color.FromArgb(0, 122, 204);
        this.detailsTabLabel.Location = new Point(115, 12);
        this.detailsTabLabel.Margin = new Padding(2, 0, 2, 0);
        this.detailsTabLabel.Name = "detailsTabLabel";
        this.detailsTabLabel.Padding = new Padding(6, 3, 6, 3);
        this.detailsTabLabel.Size = new Size(109, 21);
        this.detailsTabLabel.TabIndex = 12;
        this.detailsTabLabel.Text = "Environment";
        this.detailsTabLabel.Click += new EventHandler(this.OnDetailsTabClick);
        // 
        // errorTextBox
        // 
        this.errorTextBox.BackColor = SystemColors.Window;
        this.errorTextBox.BorderStyle = BorderStyle.None;
        this.errorTextBox.DetectUrls = false;
        this.errorTextBox.Dock = DockStyle.Fill;
        this.errorTextBox.Font = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.errorTextBox.Location = new Point(0, 0);
        this.errorTextBox.Margin = new Padding(2);
        this.errorTextBox.Name = "errorTextBox";
        this.errorTextBox.ReadOnly = true;
        this.errorTextBox.Size = new Size(558, 502);
        this.errorTextBox.TabIndex = 13;
        this.errorTextBox.Text = "";
        this.errorTextBox.WordWrap = false;
        // 
        // errorPanel
        // 
        this.errorPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.errorPanel.BackColor = Color.White;
        this.errorPanel.BorderStyle = BorderStyle.FixedSingle;
        this.errorPanel.Controls.Add(this.errorTextBox);
        this.errorPanel.Controls.Add(this.closeButton);
        this.errorPanel.Location = new Point(12, 32);
        this.errorPanel.Margin = new Padding(2);
        this.errorPanel.Name = "errorPanel";
        this.errorPanel.Size = new Size(560, 504);
        this.errorPanel.TabIndex = 17;
        // 
        // commentLabel
        // 
        this.commentLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.commentLabel.AutoSize = true;
        this.commentLabel.BackColor = Color.FromArgb(0, 122, 204);
        this.commentLabel.BorderStyle = BorderStyle.FixedSingle;
        this.commentLabel.ForeColor = Color.White;
        this.commentLabel.Location = new Point(584, 12);
        this.commentLabel.Margin = new Padding(2, 0, 2, 0);
        this.commentLabel.Name = "commentLabel";
        this.commentLabel.Padding = new Padding(6, 3, 6, 3);
        this.commentLabel.Size = new Size(79, 21);
        this.commentLabel.TabIndex = 15;
        this.commentLabel.Text = "Comments";
        // 
        // contactLabel
        // 
        this.contactLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.contactLabel.AutoSize = true;
        this.contactLabel.BackColor = Color.FromArgb(0, 122, 204);
        this.contactLabel.BorderStyle = BorderStyle.FixedSingle;
        this.contactLabel.ForeColor = Color.White;
        this.contactLabel.Location = new Point(584, 372);
        this.contactLabel.Margin = new Padding(2, 0, 2, 0);
        this.contactLabel.Name = "contactLabel";
        this.contactLabel.Padding = new Padding(6, 3, 6, 3);
        this.contactLabel.Size = new Size(107, 21);
        this.contactLabel.TabIndex = 16;
        this.contactLabel.Text = "Contact e-mail";
        // 
        // bottomStripPanel
        // 
        this.bottomStripPanel.BackColor = Color.FromArgb(0, 122, 204);
        this.bottomStripPanel.Dock = DockStyle.Bottom;
        this.bottomStripPanel.Location = new Point(0, 556);
        this.bottomStripPanel.Margin = new Padding(2);
        this.bottomStripPanel.Name = "bottomStripPanel";
        this.bottomStripPanel.Size = new Size(884, 5);
        this.bottomStripPanel.TabIndex = 21;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.closeButton.BackColor = SystemColors.Control;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.FlatAppearance.BorderColor = Color.Black;
        this.closeButton.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.closeButton.ForeColor = SystemColors.ControlText;
        this.closeButton.Location = new Point(478, 6);
        this.closeButton.Margin = new Padding(2);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(75, 20);
        this.closeButton.TabIndex = 20;
        this.closeButton.TabStop = false;
        this.closeButton.Text = "Close";
        this.closeButton.UseVisualStyleBackColor = false;
        // 
        // ErrorReportForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(884, 561);
        this.Controls.Add(this.bottomStripPanel);
        this.Controls.Add(this.contactLabel);
        this.Controls.Add(this.commentLabel);
        this.Controls.Add(this.detailsTabLabel);
        this.Controls.Add(this.errorTabLabel);
        this.Controls.Add(this.contactBox);
        this.Controls.Add(this.updateNoticeLabel);
        this.Controls.Add(this.sendButton);
        this.Controls.Add(this.commentBox);
        this.Controls.Add(this.errorPanel);
        this.Controls.Add(this.detailsGrid);
        this.Margin = new Padding(2);
        this.MinimumSize = new Size(900, 600);
        this.Name = "ErrorReportForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Error report";
        this.TopMost = true;
        ((ISupportInitialize)this.detailsGrid).EndInit();
        this.errorPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
