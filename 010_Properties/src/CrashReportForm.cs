/*
 * Shows a top-most dialog about an exception and sends it as a report. The constructor builds the
 * controls, fills a grid of three-column rows and a read-only text holding the exception and the
 * loaded assemblies. It then asks ServiceClient for a version string, and if that parses higher
 * than this assembly's version it shows a red notice. Pressing send serializes the timestamp,
 * contact, comment, details and grid rows into one XML string and posts it through
 * ServiceClient.SendFeedback. Two labels act as tabs that swap the grid and the details panel,
 * which share the same bounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
    /// Taken once when the form is created, so the title bar and the XML report carry the same
    /// instant.
    /// </summary>
    private DateTime createdUtc = DateTime.UtcNow;
    /// <summary>
    /// Compared by value against the comment box text to tell an untouched box from one the user
    /// typed in.
    /// </summary>
    private string commentPlaceholder;
    /// <summary>
    /// True only after the fetched version parsed and compared newer; the comment box focus
    /// handlers use it to hide and restore the notice.
    /// </summary>
    private bool isOutdated;

    private IContainer components = null;
    private Button sendButton;
    private Label detailsTabLabel;
    private Label versionLabel;
    /// <summary>
    /// Column order is include, name, value; WriteItems reads cells by index 0, 1 and 2, so
    /// reordering the columns changes the report.
    /// </summary>
    protected DataGridView itemsGrid;
    private DataGridViewCheckBoxColumn includeColumn;
    private DataGridViewTextBoxColumn nameColumn;
    private DataGridViewTextBoxColumn valueColumn;

    /// <summary>
    /// Same as the two-argument form with the input controls left visible.
    /// </summary>
    public CrashReportForm(Exception exception)
        : this(exception, false)
    {
    }

    /// <summary>
    /// InitializeComponent must run first because every later step writes to controls it creates.
    /// The placeholder then replaces the designer's comment text. With hideInput the comment,
    /// contact, notice and send controls are hidden, so nothing can be sent and only Esc or the
    /// close button leaves.
    /// </summary>
    public CrashReportForm(Exception exception, bool hideInput)
    {
        this.isOutdated = false;
        this.InitializeComponent();
        this.commentPlaceholder = StringTable.fd(2498) + Environment.NewLine + StringTable.fd(2580) + Environment.NewLine + StringTable.fd(2565) + Environment.NewLine + StringTable.fd(2612);
        this.commentBox.Text = this.commentPlaceholder;
        this.contactBox.Text = AppInfo.ok;
        this.Text = this.Text + StringTable.fd(2464) + this.createdUtc.ToString(StringTable.fd(2478));
        this.FillItems();
        this.FillDetails(exception);

        if (hideInput)
        {
            this.commentLabel.Visible = false;
            this.contactBox.Visible = false;
            this.commentBox.Visible = false;
            this.contactLabel.Visible = false;
            this.versionLabel.Visible = false;
            this.sendButton.Visible = false;
        }
        try
        {
            string s = "";
            // A true return ends the constructor here with the notice still hidden. Otherwise s is
            // parsed, and an empty or malformed string makes the Version constructor throw into
            // the catch below.
            if (ServiceClient.Instance.FetchText(out s))
            {
                return;
            }
            System.Version version = new System.Version(s);
            Version version2 = typeof(CrashReportForm).Assembly.GetName().Version;
            if (version2 < version)
            {
                this.versionLabel.Text = StringTable.fd(2607) + Environment.NewLine + Environment.NewLine + StringTable.fd(2679) + ((version2 != null) ? version2.ToString() : null) + Environment.NewLine + StringTable.fd(2662) + ((version != null) ? version.ToString() : null) + Environment.NewLine + Environment.NewLine + StringTable.fd(2713);
                this.versionLabel.Visible = true;
                this.isOutdated = true;
            }
        }
        catch
        {
            // Any failure in fetching, parsing or comparing leaves the form without the notice
            // instead of stopping construction.
            this.versionLabel.Visible = false;
            this.isOutdated = false;
        }
    }

    /// <summary>
    /// Adds one grid row per row of AppInfo.oi, taking three named columns as text in grid column
    /// order; nothing is added when it has no rows.
    /// </summary>
    private void FillItems()
    {
        foreach (DataRow dataRow in AppInfo.oi.Rows)
        {
            this.itemsGrid.Rows.Add(new object[]
            {
                dataRow[StringTable.fd(2721)].ToString(),
                dataRow[StringTable.fd(2729)].ToString(),
                dataRow[StringTable.fd(2732)].ToString()
            });
        }
    }

    /// <summary>
    /// Builds the details text from AppInfo.o(exception) followed by one block per loaded assembly,
    /// ordered by full name.
    /// </summary>
    private void FillDetails(Exception exception)
    {
        StringBuilder stringBuilder = new StringBuilder(193).Append(AppInfo.o(exception));
        stringBuilder.AppendLine(StringTable.fd(2770));
        IOrderedEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().OrderBy(x => x.FullName);
        foreach (Assembly assembly in assemblies)
        {
            try
            {
                // Assemblies with no file location are skipped, and so are those whose Location
                // throws, as dynamic assemblies do.
                bool flag = assembly.Location == "";
                if (flag)
                {
                    continue;
                }
            }
            catch
            {
                continue;
            }
            try
            {
                AssemblyCompanyAttribute assemblyCompanyAttribute = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute;
                bool flag2 = assemblyCompanyAttribute != null;
                if (flag2)
                {
                    bool flag3 = assemblyCompanyAttribute.Company != null;
                    if (flag3)
                    {
                        // An assembly is dropped when its upper-cased company contains this table
                        // string; an error while reading the attribute is ignored and the assembly
                        // is kept.
                        bool flag4 = assemblyCompanyAttribute.Company.ToUpper().Contains(StringTable.fd(2790));
                        if (flag4)
                        {
                            continue;
                        }
                    }
                }
            }
            catch
            {
            }
            AssemblyName name = assembly.GetName();
            // Four nested tests drop assemblies whose upper-cased full name contains any of these
            // table strings, or whose upper-cased simple name equals one more.
            bool flag5 = !name.FullName.ToUpper().Contains(StringTable.fd(2790));
            if (flag5)
            {
                bool flag6 = !name.FullName.ToUpper().Contains(StringTable.fd(2832));
                if (flag6)
                {
                    bool flag7 = !name.FullName.ToUpper().Contains(StringTable.fd(2841));
                    if (flag7)
                    {
                        bool flag8 = !name.FullName.ToUpper().Contains(StringTable.fd(2845));
                        if (flag8)
                        {
                            bool flag9 = name.Name.ToUpper() == StringTable.fd(2829);
                            if (flag9)
                            {
                                continue;
                            }
                            stringBuilder.AppendLine(name.Name).Append(StringTable.fd(2875)).AppendLine(name.FullName);
                            // This call is outside any try, so an exception here leaves
                            // FillDetails and the constructor.
                            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                            stringBuilder.Append(StringTable.fd(2856)).Append(versionInfo.FileName).AppendLine().Append(StringTable.fd(2905)).Append(versionInfo.FileVersion).AppendLine().AppendLine();
                        }
                    }
                }
            }
        }
        this.detailsTextBox.Text = stringBuilder.ToString();
    }

    /// <summary>
    /// Shows one of three message boxes for Success, Failed or any other result, and returns true
    /// only for Success. A thrown exception is shown with its message and returns false.
    /// </summary>
    private bool SendReport(string report)
    {
        bool result;
        try
        {
            ServiceClient.SendResult sendResult = ServiceClient.Instance.SendFeedback(report);
            bool flag = sendResult == ServiceClient.SendResult.Success;
            if (flag)
            {
                MessageBox.Show(StringTable.fd(2891), StringTable.fd(2921), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                bool flag2 = sendResult == ServiceClient.SendResult.Failed;
                if (flag2)
                {
                    MessageBox.Show(StringTable.fd(2955), StringTable.fd(2987), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(StringTable.fd(3039), StringTable.fd(2921), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            result = (sendResult == ServiceClient.SendResult.Success);
        }
        catch (Exception ex)
        {
            MessageBox.Show(StringTable.fd(3054) + Environment.NewLine + StringTable.fd(3080) + ex.Message, StringTable.fd(2921), MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = false;
        }
        return result;
    }

    /// <summary>
    /// The return sits after the using block so that disposing the writer has flushed everything
    /// into the builder. The XML declaration is omitted, so the string starts at the root element.
    /// </summary>
    private string BuildReportXml()
    {
        StringBuilder stringBuilder = new StringBuilder();
        using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, new XmlWriterSettings
        {
            OmitXmlDeclaration = true
        }))
        {
            xmlWriter.WriteStartElement(StringTable.fd(3128));
            xmlWriter.WriteElementString(StringTable.fd(3114), this.createdUtc.ToString(StringTable.fd(3161)));
            xmlWriter.WriteElementString(StringTable.fd(3108), this.contactBox.Text);
            xmlWriter.WriteElementString(StringTable.fd(3168), AppInfo.ol.ToString());
            xmlWriter.WriteElementString(StringTable.fd(3149), Assembly.GetExecutingAssembly().FullName);
            // A comment still equal to the placeholder is sent as empty text.
            xmlWriter.WriteElementString(StringTable.fd(3180), (this.commentBox.Text == this.commentPlaceholder) ? "" : this.commentBox.Text);
            xmlWriter.WriteElementString(StringTable.fd(3200), this.detailsTextBox.Text);
            this.WriteItems(xmlWriter);
            xmlWriter.WriteEndElement();
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Each grid row becomes one element named after its name cell with a table string removed. It
    /// holds the value cell only when the include cell's text equals another table string, and is
    /// empty otherwise. A name that is not a valid XML name makes the writer throw, which
    /// SendButton_Click does not catch.
    /// </summary>
    private void WriteItems(XmlWriter writer)
    {
        writer.WriteStartElement(StringTable.fd(3206));
        foreach (DataGridViewRow dataGridViewRow in (IEnumerable)this.itemsGrid.Rows)
        {
            string text = dataGridViewRow.Cells[1].Value.ToString().Replace(StringTable.fd(3255), "");
            string value = (dataGridViewRow.Cells[0].Value.ToString() == StringTable.fd(3257)) ? dataGridViewRow.Cells[2].Value.ToString() : "";
            writer.WriteElementString(text, value);
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Clears the placeholder on focus. The notice shares the comment box's left edge and overlaps
    /// it vertically, so it is hidden while the user types.
    /// </summary>
    private void CommentBox_Enter(object sender, EventArgs e)
    {
        if (this.commentBox.Text == this.commentPlaceholder)
        {
            this.commentBox.Text = "";
        }
        if (this.isOutdated)
        {
            this.versionLabel.Visible = false;
        }
    }

    /// <summary>
    /// An empty box gets the placeholder back, which BuildReportXml later turns into an empty
    /// comment.
    /// </summary>
    private void CommentBox_Leave(object sender, EventArgs e)
    {
        if (this.commentBox.Text == "")
        {
            this.commentBox.Text = this.commentPlaceholder;
        }
        if (this.isOutdated)
        {
            this.versionLabel.Visible = true;
        }
    }

    /// <summary>
    /// The form stays open after a failed send so the user can retry or close it.
    /// </summary>
    private void SendButton_Click(object sender, EventArgs e)
    {
        string report = this.BuildReportXml();
        if (this.SendReport(report))
        {
            base.Close();
        }
    }

    /// <summary>
    /// The grid and the details panel have the same location and size, so only one is shown; the
    /// tab labels swap colors to mark the active one.
    /// </summary>
    private void ItemsTab_Click(object sender, EventArgs e)
    {
        this.itemsGrid.Visible = true;
        this.itemsTabLabel.ForeColor = Color.White;
        this.detailsTabLabel.BackColor = Color.White;
        this.itemsTabLabel.BackColor = AppInfo.og;
        this.detailsTabLabel.ForeColor = AppInfo.og;
        this.detailsPanel.Visible = false;
    }

    /// <summary>
    /// The close button lives inside the details panel, so it is only visible on this tab; Esc
    /// still works through CancelButton.
    /// </summary>
    private void DetailsTab_Click(object sender, EventArgs e)
    {
        this.itemsGrid.Visible = false;
        this.detailsTabLabel.BackColor = AppInfo.og;
        this.detailsTabLabel.ForeColor = Color.White;
        this.detailsPanel.Visible = true;
        this.itemsTabLabel.ForeColor = AppInfo.og;
        this.itemsTabLabel.BackColor = Color.White;
    }

    /// <summary>
    /// components stays null unless assigned elsewhere, hence the check before disposing it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the controls and wires the send, tab and comment box handlers. It also makes the
    /// close button the form's CancelButton with a Cancel result.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        this.sendButton = new Button();
        this.detailsTabLabel = new Label();
        this.versionLabel = new Label();
        this.itemsGrid = new DataGridView();
        this.includeColumn = new DataGridViewCheckBoxColumn();
        this.nameColumn = new DataGridViewTextBoxColumn();
        this.valueColumn = new DataGridViewTextBoxColumn();
        this.contactBox = new TextBox();
        this.commentBox = new TextBox();
        this.itemsTabLabel = new Label();
        this.detailsTextBox = new RichTextBox();
        this.detailsPanel = new Panel();
        this.commentLabel = new Label();
        this.contactLabel = new Label();
        this.bottomPanel = new Panel();
        this.closeButton = new Button();
        ((ISupportInitialize)this.itemsGrid).BeginInit();
        this.detailsPanel.SuspendLayout();
        base.SuspendLayout();
        this.sendButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.sendButton.BackColor = SystemColors.Control;
        this.sendButton.FlatAppearance.BorderColor = Color.Black;
        this.sendButton.Font = new Font(StringTable.fd(3259), 8.4f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.sendButton.ForeColor = SystemColors.ControlText;
        this.sendButton.Location = new Point(194, 195);
        this.sendButton.Margin = new Padding(2);
        this.sendButton.Name = StringTable.fd(3246);
        this.sendButton.Size = new Size(70, 80);
        this.sendButton.TabIndex = 0;
        this.sendButton.Text = StringTable.fd(3286);
        this.sendButton.UseVisualStyleBackColor = false;
        this.sendButton.Click += new EventHandler(this.SendButton_Click);
        this.detailsTabLabel.AutoSize = true;
        this.detailsTabLabel.BackColor = Color.FromArgb(0, 43, 43);
        this.detailsTabLabel.BorderStyle = BorderStyle.FixedSingle;
        this.detailsTabLabel.ForeColor = Color.White;
        this.detailsTabLabel.Location = new Point(70, 70);
        this.detailsTabLabel.Margin = new Padding(2, 0, 2, 0);
        this.detailsTabLabel.Name = StringTable.fd(3293);
        this.detailsTabLabel.Padding = new Padding(6, 3, 6, 3);
        this.detailsTabLabel.Size = new Size(85, 14);
        this.detailsTabLabel.TabIndex = 2;
        this.detailsTabLabel.Text = StringTable.fd(3266);
        this.detailsTabLabel.Click += new EventHandler(this.DetailsTab_Click);
        this.versionLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
        this.versionLabel.BackColor = Color.DarkRed;
        this.versionLabel.BorderStyle = BorderStyle.FixedSingle;
        this.versionLabel.Font = new Font(StringTable.fd(3259), 8.4f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.versionLabel.ForeColor = Color.White;
        this.versionLabel.Location = new Point(196, 131);
        this.versionLabel.Name = StringTable.fd(3312);
        this.versionLabel.Size = new Size(197, 198);
        this.versionLabel.TabIndex = 7;
        this.versionLabel.Text = StringTable.fd(3300);
        this.versionLabel.TextAlign = ContentAlignment.BottomLeft;
        this.versionLabel.Visible = false;
        this.itemsGrid.AllowUserToAddRows = false;
        this.itemsGrid.AllowUserToDeleteRows = false;
        this.itemsGrid.AllowUserToResizeRows = false;
        this.itemsGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        this.itemsGrid.BackgroundColor = Color.White;
        this.itemsGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle.BackColor = SystemColors.Control;
        dataGridViewCellStyle.Font = new Font(StringTable.fd(3259), 8.4f, FontStyle.Regular, GraphicsUnit.Point, 0);
        dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
        this.itemsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
        this.itemsGrid.ColumnHeadersHeight = 174;
        this.itemsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.itemsGrid.Columns.AddRange(new DataGridViewColumn[]
        {
            this.includeColumn,
            this.nameColumn,
            this.valueColumn
        });
        this.itemsGrid.EnableHeadersVisualStyles = false;
        this.itemsGrid.GridColor = Color.White;
        this.itemsGrid.Location = new Point(70, 33);
        this.itemsGrid.Name = StringTable.fd(3438);
        this.itemsGrid.RowHeadersVisible = false;
        this.itemsGrid.RowTemplate.Height = 174;
        this.itemsGrid.Size = new Size(199, 200);
        this.itemsGrid.TabIndex = 3;
        this.includeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.includeColumn.FalseValue = StringTable.fd(3456);
        this.includeColumn.HeaderText = StringTable.fd(3458);
        this.includeColumn.Name = StringTable.fd(3458);
        this.includeColumn.Resizable = DataGridViewTriState.True;
        this.includeColumn.TrueValue = StringTable.fd(3466);
        this.includeColumn.Width = 102;
        this.nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        this.nameColumn.HeaderText = StringTable.fd(3468);
        this.nameColumn.Name = StringTable.fd(3507);
        this.nameColumn.ReadOnly = true;
        this.nameColumn.Width = 201;
        this.valueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.valueColumn.HeaderText = StringTable.fd(3497);
        this.valueColumn.Name = StringTable.fd(3503);
        this.valueColumn.ReadOnly = true;
        this.contactBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.contactBox.BorderStyle = BorderStyle.FixedSingle;
        this.contactBox.Font = new Font(StringTable.fd(3259), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.contactBox.Location = new Point(196, 202);
        this.contactBox.Name = StringTable.fd(3524);
        this.contactBox.Size = new Size(203, 136);
        this.contactBox.TabIndex = 4;
        this.commentBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
        this.commentBox.BorderStyle = BorderStyle.FixedSingle;
        this.commentBox.Font = new Font(StringTable.fd(3259), 7.2f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.commentBox.Location = new Point(196, 33);
        this.commentBox.Margin = new Padding(2);
        this.commentBox.Multiline = true;
        this.commentBox.Name = StringTable.fd(3535);
        this.commentBox.Size = new Size(197, 204);
        this.commentBox.TabIndex = 2;
        this.commentBox.Text = StringTable.fd(3581);
        this.commentBox.Enter += new EventHandler(this.CommentBox_Enter);
        this.commentBox.Leave += new EventHandler(this.CommentBox_Leave);
        this.itemsTabLabel.AutoSize = true;
        this.itemsTabLabel.BackColor = Color.White;
        this.itemsTabLabel.BorderStyle = BorderStyle.FixedSingle;
        this.itemsTabLabel.ForeColor = Color.FromArgb(0, 43, 43);
        this.itemsTabLabel.Location = new Point(104, 70);
        this.itemsTabLabel.Margin = new Padding(2, 0, 2, 0);
        this.itemsTabLabel.Name = StringTable.fd(3658);
        this.itemsTabLabel.Padding = new Padding(6, 3, 6, 3);
        this.itemsTabLabel.Size = new Size(107, 13);
        this.itemsTabLabel.TabIndex = 70;
        this.itemsTabLabel.Text = StringTable.fd(3699);
        this.itemsTabLabel.Click += new EventHandler(this.ItemsTab_Click);
        this.detailsTextBox.BackColor = SystemColors.Window;
        this.detailsTextBox.BorderStyle = BorderStyle.None;
        this.detailsTextBox.DetectUrls = false;
        this.detailsTextBox.Dock = DockStyle.Fill;
        this.detailsTextBox.Font = new Font(StringTable.fd(3684), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.detailsTextBox.Location = new Point(0, 0);
        this.detailsTextBox.Margin = new Padding(2);
        this.detailsTextBox.Name = StringTable.fd(3728);
        this.detailsTextBox.ReadOnly = true;
        this.detailsTextBox.Size = new Size(199, 200);
        this.detailsTextBox.TabIndex = 13;
        this.detailsTextBox.Text = "";
        this.detailsTextBox.WordWrap = false;
        this.detailsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        this.detailsPanel.BackColor = Color.White;
        this.detailsPanel.BorderStyle = BorderStyle.FixedSingle;
        this.detailsPanel.Controls.Add(this.detailsTextBox);
        this.detailsPanel.Controls.Add(this.closeButton);
        this.detailsPanel.Location = new Point(70, 33);
        this.detailsPanel.Margin = new Padding(2);
        this.detailsPanel.Name = StringTable.fd(3739);
        this.detailsPanel.Size = new Size(199, 200);
        this.detailsPanel.TabIndex = 49;
        this.commentLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.commentLabel.AutoSize = true;
        this.commentLabel.BackColor = Color.FromArgb(0, 43, 43);
        this.commentLabel.BorderStyle = BorderStyle.FixedSingle;
        this.commentLabel.ForeColor = Color.White;
        this.commentLabel.Location = new Point(196, 70);
        this.commentLabel.Margin = new Padding(2, 0, 2, 0);
        this.commentLabel.Name = StringTable.fd(3712);
        this.commentLabel.Padding = new Padding(6, 3, 6, 3);
        this.commentLabel.Size = new Size(151, 14);
        this.commentLabel.TabIndex = 15;
        this.commentLabel.Text = StringTable.fd(3721);
        this.contactLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.contactLabel.AutoSize = true;
        this.contactLabel.BackColor = Color.FromArgb(0, 43, 43);
        this.contactLabel.BorderStyle = BorderStyle.FixedSingle;
        this.contactLabel.ForeColor = Color.White;
        this.contactLabel.Location = new Point(196, 208);
        this.contactLabel.Margin = new Padding(2, 0, 2, 0);
        this.contactLabel.Name = StringTable.fd(3767);
        this.contactLabel.Padding = new Padding(6, 3, 6, 3);
        this.contactLabel.Size = new Size(166, 14);
        this.contactLabel.TabIndex = 16;
        this.contactLabel.Text = StringTable.fd(3772);
        this.bottomPanel.BackColor = Color.FromArgb(0, 43, 43);
        this.bottomPanel.Dock = DockStyle.Bottom;
        this.bottomPanel.Location = new Point(0, 210);
        this.bottomPanel.Margin = new Padding(2);
        this.bottomPanel.Name = StringTable.fd(3752);
        this.bottomPanel.Size = new Size(284, 5);
        this.bottomPanel.TabIndex = 212;
        this.closeButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.closeButton.BackColor = SystemColors.Control;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.FlatAppearance.BorderColor = Color.Black;
        this.closeButton.Font = new Font(StringTable.fd(3259), 8.4f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.closeButton.ForeColor = SystemColors.ControlText;
        this.closeButton.Location = new Point(213, 214);
        this.closeButton.Margin = new Padding(2);
        this.closeButton.Name = StringTable.fd(3793);
        this.closeButton.Size = new Size(59, 20);
        this.closeButton.TabIndex = 14;
        this.closeButton.TabStop = false;
        this.closeButton.Text = StringTable.fd(3800);
        this.closeButton.UseVisualStyleBackColor = false;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        base.ClientSize = new Size(284, 236);
        base.Controls.Add(this.bottomPanel);
        base.Controls.Add(this.contactLabel);
        base.Controls.Add(this.commentLabel);
        base.Controls.Add(this.itemsTabLabel);
        base.Controls.Add(this.detailsTabLabel);
        base.Controls.Add(this.contactBox);
        base.Controls.Add(this.versionLabel);
        base.Controls.Add(this.sendButton);
        base.Controls.Add(this.commentBox);
        base.Controls.Add(this.detailsPanel);
        base.Controls.Add(this.itemsGrid);
        this.Margin = new Padding(2);
        this.MinimumSize = new Size(292, 258);
        this.Name = StringTable.fd(3777);
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.fd(3825);
        this.TopMost = true;
        ((ISupportInitialize)this.itemsGrid).EndInit();
        this.detailsPanel.ResumeLayout(false);
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Prefilled from AppInfo.ok in the constructor and sent unchanged as the contact element.
    /// </summary>
    protected TextBox contactBox;

    protected TextBox commentBox;

    private Label itemsTabLabel;

    private RichTextBox detailsTextBox;

    private Panel detailsPanel;

    private Label commentLabel;

    private Label contactLabel;

    private Panel bottomPanel;

    private Button closeButton;
}
