/*
 * Shows a crash report window for an exception and can send that report as XML through
 * ServiceClient. The constructor fills a grid from ArgumentPacker.InfoTable and builds a details
 * text from the exception and the loaded assemblies. It puts placeholder text in the input box and
 * checks whether a newer version has been published. The send button turns the summary, input
 * text, details text and grid rows into one XML string and passes it to bericht. The form closes
 * only if sending succeeds. Two header labels switch between the grid and the details panel, which
 * share the same area.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Xml;

public class CrashReportForm : Form
{
    /// <summary>
    /// Captured once in UTC when the form is built, so the title suffix and the XML DateTime
    /// element show the same moment.
    /// </summary>
    private DateTime mDatumTijd = DateTime.UtcNow;
    /// <summary>
    /// Placeholder for the input box; it is compared by exact equality to tell whether the user
    /// typed anything.
    /// </summary>
    private string bijschrijftekst ;
    /// <summary>
    /// True only after the newer-version warning was filled in; the Enter and Leave handlers toggle
    /// the warning label only in that case.
    /// </summary>
    private bool _changed;
    private System.ComponentModel.IContainer components;
    private Button btnOVersturen;
    private Label lblSamenvatting;
    private Label lblDraroRa;
    protected DataGridView dataGrid;
    private DataGridViewCheckBoxColumn colVerzenden;
    private DataGridViewTextBoxColumn colNaam;
    private DataGridViewTextBoxColumn colWaarde;
    protected TextBox summaryTextBox;
    protected TextBox inputTextBox;
    private Label lblDetails;
    private RichTextBox txtException;
    private Panel pnlDetails;
    private Label label1;
    private Label label4;
    private Panel pnlBottom;
    private Button cancelButton;
    #region Initialization

    /// <summary>
    /// Passes false, so the input box, description box, their labels and the send button start
    /// hidden.
    /// </summary>
    public CrashReportForm(Exception err)
        : this(err, false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CrashReportForm"/> class.
    /// </summary>
    /// <param name="err">An instance of Exception to display.</param>
    public CrashReportForm(Exception err, bool ondersteun)
    {
        _changed = false;
        // Must run before anything below, because every control field is created here.
        InitializeComponent();

        this.Text = this.Text + " commit : " + mDatumTijd.ToString("yyyyMMdd.HHmm");

        FillErrorDetails();
        AppendException(err);

        bijschrijftekst = "- Automatisch gegenereerd door foutmelding -" + Environment.NewLine +
                          "     (doe hier je beklag, maar ga niet in discussie)" + Environment.NewLine +
                          "     (de foutmelding in de samenvatting is veelal voldoende)" + Environment.NewLine;

        // The placeholder stays here until the box gains focus; if it is still unchanged when
        // sending, BijschrijfTekst is written empty.
        inputTextBox.Text = bijschrijftekst;
        this.summaryTextBox.Text = ArgumentPacker.AddInName;

        if (!ondersteun)
        {
            label1.Visible = false; inputTextBox.Visible = false;
            label4.Visible = false; lblDraroRa.Visible = false;
            summaryTextBox.Visible = false; btnOVersturen.Visible = false;
        }

        // A non-success result leaves the constructor early, after all controls are already
        // filled. An unparsable version string throws in the Version constructor and lands in the
        // catch, which keeps the warning hidden.
        try
        {
            string version = "";
            if (ServiceClient.Instance.DownloadVersionInfo(out version) != ServiceClient.ServiceResult.Success)
                return;
            Version publishedVersion = new Version(version);
            Version runningVersion = typeof(CrashReportForm).Assembly.GetName().Version;
            if (runningVersion < publishedVersion)
            {
                this.lblDraroRa.Text = "***WAARSCHUWING*** Mogelijk benadeeld doordat we al twee keer een nieuwere versie uitgebracht hebben" + Environment.NewLine + Environment.NewLine +
                                      "Je gebruikt versie : " + (runningVersion != null ? runningVersion.ToString() : null) + Environment.NewLine +
                                      "Er is sinds enige tijd versie : " + (publishedVersion != null ? publishedVersion.ToString() : null) + Environment.NewLine + Environment.NewLine +
                                      "Heb je deze versie niet geinstalleerd -> installeer deze als het even kan";
                lblDraroRa.Visible = true; _changed = true;
            }
        }
        catch
        {
            lblDraroRa.Visible = false; _changed = false;
        }
    }

    #endregion

    /// <summary>
    /// Each InfoTable row must have Type, Name and Value columns; these go in order into the
    /// checkbox, name and value grid columns.
    /// </summary>
    private void FillErrorDetails()
    {
        foreach (DataRow row in ArgumentPacker.InfoTable.Rows)
            dataGrid.Rows.Add(row["Type"].ToString(), row["Name"].ToString(), row["Value"].ToString());
    }

    private void AppendException(Exception err)
    {
        StringBuilder sb = new StringBuilder(1024);

        sb.Append(ArgumentPacker.FormatException(err));
        sb.AppendLine(@"=====================================================================");

        // Some information may not be available. Ignore any errors

        var assemblies = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.FullName);
        foreach (Assembly asm in assemblies)
        {
            // assembly heeft geen juiste location
            try
            {
                // Location is empty for assemblies loaded from memory, and reading it can throw
                // for dynamic assemblies; both cases are skipped.
                if (asm.Location == "")
                    continue;
            }
            catch
            {
                continue;
            }
            try
            {
                // If reading the attribute fails, the assembly is not skipped here and still goes
                // through the name filters below.
                if (Attribute.GetCustomAttribute(asm, typeof(AssemblyCompanyAttribute), false) is AssemblyCompanyAttribute company)
                    if (company.Company != null)
                        if (company.Company.ToUpper().Contains("MICROSOFT"))
                            continue;
            }
            catch
            {
            }


            // The full name is skipped if it contains any listed word, ignoring case; ENSTORE must
            // match the simple name exactly.
            AssemblyName asm_name = asm.GetName();
            if (asm_name.FullName.ToUpper().Contains("MICROSOFT"))
                continue;
            if (asm_name.FullName.ToUpper().Contains("XCEED"))
                continue;
            if (asm_name.FullName.ToUpper().Contains("VSHOST"))
                continue;
            if (asm_name.FullName.ToUpper().Contains("PRESENTATIONFRAMEWORK"))
                continue;
            if (asm_name.Name.ToUpper() == "ENSTORE")
                continue;
            // The name goes on its own line, then " : " and the full name on the next line, then
            // the location and file version lines and a blank line.
            sb.AppendLine(asm_name.Name).Append(@" : ").AppendLine(asm_name.FullName);
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(asm.Location);
            sb.Append(@"  Locatie :       ").Append(versionInfo.FileName).AppendLine().Append(@"  Bestandsversie: ").Append(versionInfo.FileVersion).AppendLine().AppendLine();

        }

        this.txtException.Text = sb.ToString();
    }

    /// <summary>
    /// Returns true only for Success. Failure, any other result and any exception show an error box
    /// and return false, so the caller keeps the form open.
    /// </summary>
    private bool bericht(string err)
    {
        try
        {
            var result = ServiceClient.Instance.SendRegistration(err);
            switch (result)
            {
                case ServiceClient.ServiceResult.Success:
                    MessageBox.Show("Verzonden", "Fout", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                case ServiceClient.ServiceResult.Failure:
                    MessageBox.Show("Er is een nieuwe versie : versie niet vernieuwd", "Waarschuwing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                default:
                    MessageBox.Show("Probleem bij versieverschil opsporen -> neem even contact op met DraroRa", "Fout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Probleem bij versieverschil opsporen -> neem even contact op met DraroRa" + Environment.NewLine + "Info:" + ex.Message, "Fout", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return false;
    }

    /// <summary>
    /// Writes one ExceptionReport element with no XML declaration. The "G" date format follows the
    /// current culture, so its text varies by machine.
    /// </summary>
    private string CreateErrorMessageXml()
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.OmitXmlDeclaration = true;
        StringBuilder sb = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(sb, settings))
        {
            writer.WriteStartElement("ExceptionReport");
            writer.WriteElementString("DateTime", this.mDatumTijd.ToString("G"));
            writer.WriteElementString("Beschrijving", this.summaryTextBox.Text);
            writer.WriteElementString("VersieSoftware", ArgumentPacker.AssemblyVersion.ToString());
            writer.WriteElementString("Application", System.Reflection.Assembly.GetExecutingAssembly().FullName);
            writer.WriteElementString("BijschrijfTekst", this.inputTextBox.Text == bijschrijftekst ? "" : this.inputTextBox.Text);
            writer.WriteElementString("Samenvatting", this.txtException.Text);
            
            WriteElement(writer);
            writer.WriteEndElement();
        }


        return sb.ToString();
    }

    /// <summary>
    /// Writes one child of GridElementen per grid row. The element name is the name cell with the
    /// marker text removed. The value cell is sent only when cell 0 reads as the ready marker;
    /// otherwise the element is empty. Names must be valid XML names, or WriteElementString throws.
    /// </summary>
    private void WriteElement(XmlWriter writer)
    {
        var elementValue = "";
        var elementName = "";
        writer.WriteStartElement("GridElementen");
        foreach (DataGridViewRow row in dataGrid.Rows)
        {
            elementName = row.Cells[1].Value.ToString().Replace(CrashReportMarker.My_Cel_Acht.ToString(), "");
            elementValue = "";
            if (row.Cells[0].Value.ToString() == CrashReportMarker.My_Ready.ToString())
                elementValue = row.Cells[2].Value.ToString();
            writer.WriteElementString(elementName, elementValue);
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// The warning label lies inside the input box's area, so it is hidden while the user types.
    /// </summary>
    private void btnBeschrijving_Enter(object sender, EventArgs e)
    {
        if (inputTextBox.Text == bijschrijftekst)
                inputTextBox.Text = "";
        if (_changed)
            lblDraroRa.Visible = false;
    }

    /// <summary>
    /// Puts back the placeholder and the warning when the box is left empty.
    /// </summary>
    private void btnBeschrijving_Leave(object sender, EventArgs e)
    {
        if (inputTextBox.Text == "")
            inputTextBox.Text = bijschrijftekst;
        if (_changed)
            lblDraroRa.Visible = true;
    }

    /// <summary>
    /// A failed send keeps the form open so the report can be sent again.
    /// </summary>
    private void btnSend_Click_1(object sender, EventArgs e)
    {
        if (bericht(CreateErrorMessageXml()))
            Close();
    }

    /// <summary>
    /// Wired to the Details label's Click; shows the grid and hides the details panel, which has
    /// the same location and size, then swaps the two labels' highlight colors.
    /// </summary>
    private void palControls_DoubleClick_1(object sender, EventArgs e)
    {
        this.dataGrid.Visible = true;
        lblDetails.BackColor = ArgumentPacker.AccentColor;
        lblSamenvatting.BackColor = Color.White;
        lblSamenvatting.ForeColor = ArgumentPacker.AccentColor;

        lblDetails.ForeColor = Color.White;

        pnlDetails.Visible = false;
    }

    /// <summary>
    /// Wired to the Samenvatting label's Click; this is the reverse of the handler above and shows
    /// the details text.
    /// </summary>
    private void palControls_Click(object sender, EventArgs e)
    {
        this.dataGrid.Visible = false;
        lblDetails.BackColor = Color.White;
        lblDetails.ForeColor = ArgumentPacker.AccentColor;
        lblSamenvatting.BackColor = ArgumentPacker.AccentColor;

        lblSamenvatting.ForeColor = Color.White;

        pnlDetails.Visible = true;

    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// pnlDetails is added before dataGrid, so it is in front at start, matching the highlighted
    /// Samenvatting label. cancelButton sits inside pnlDetails and is the form's CancelButton, so
    /// Esc closes with DialogResult.Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
        btnOVersturen = new Button();
        lblSamenvatting = new Label();
        lblDraroRa = new Label();
        dataGrid = new DataGridView();
        colVerzenden = new DataGridViewCheckBoxColumn();
        colNaam = new DataGridViewTextBoxColumn();
        colWaarde = new DataGridViewTextBoxColumn();
        summaryTextBox = new TextBox();
        inputTextBox = new TextBox();
        lblDetails = new Label();
        txtException = new RichTextBox();
        pnlDetails = new Panel();
        label1 = new Label();
        label4 = new Label();
        pnlBottom = new Panel();
        cancelButton = new Button();
        ((System.ComponentModel.ISupportInitialize)dataGrid).BeginInit();
        pnlDetails.SuspendLayout();
        SuspendLayout();
        // 
        // btnOVersturen
        // 
        btnOVersturen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnOVersturen.BackColor = SystemColors.Control;
        btnOVersturen.FlatAppearance.BorderColor = Color.Black;
        btnOVersturen.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        btnOVersturen.ForeColor = SystemColors.ControlText;
        btnOVersturen.Location = new Point(676, 424);
        btnOVersturen.Margin = new Padding(2);
        btnOVersturen.Name = "btnOVersturen";
        btnOVersturen.Size = new Size(100, 28);
        btnOVersturen.TabIndex = 0;
        btnOVersturen.Text = "Versturen";
        btnOVersturen.UseVisualStyleBackColor = false;
        btnOVersturen.Click += new EventHandler(btnSend_Click_1);
        // 
        // lblSamenvatting
        // 
        lblSamenvatting.AutoSize = true;
        lblSamenvatting.BackColor = Color.FromArgb(0, 122, 204);
        lblSamenvatting.BorderStyle = BorderStyle.FixedSingle;
        lblSamenvatting.ForeColor = Color.White;
        lblSamenvatting.Location = new Point(8, 8);
        lblSamenvatting.Margin = new Padding(2, 0, 2, 0);
        lblSamenvatting.Name = "lblSamenvatting";
        lblSamenvatting.Padding = new Padding(6, 3, 6, 3);
        lblSamenvatting.Size = new Size(96, 21);
        lblSamenvatting.TabIndex = 2;
        lblSamenvatting.Text = "Samenvatting";
        lblSamenvatting.Click += new EventHandler(palControls_Click);
        // 
        // lblDraroRa
        // 
        lblDraroRa.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        lblDraroRa.BackColor = Color.DarkRed;
        lblDraroRa.BorderStyle = BorderStyle.FixedSingle;
        lblDraroRa.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblDraroRa.ForeColor = Color.White;
        lblDraroRa.Location = new Point(506, 150);
        lblDraroRa.Name = "lblDraroRa";
        lblDraroRa.Size = new Size(270, 140);
        lblDraroRa.TabIndex = 7;
        lblDraroRa.Text = "";
        lblDraroRa.TextAlign = ContentAlignment.MiddleCenter;
        lblDraroRa.Visible = false;
        // 
        // dataGrid
        // 
        dataGrid.AllowUserToAddRows = false;
        dataGrid.AllowUserToDeleteRows = false;
        dataGrid.AllowUserToResizeRows = false;
        dataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        dataGrid.BackgroundColor = Color.White;
        dataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        headerStyle.BackColor = SystemColors.Control;
        headerStyle.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        headerStyle.ForeColor = SystemColors.WindowText;
        headerStyle.SelectionBackColor = SystemColors.Highlight;
        headerStyle.SelectionForeColor = SystemColors.HighlightText;
        headerStyle.WrapMode = DataGridViewTriState.True;
        dataGrid.ColumnHeadersDefaultCellStyle = headerStyle;
        dataGrid.ColumnHeadersHeight = 24;
        dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        dataGrid.Columns.AddRange(new DataGridViewColumn[] { colVerzenden, colNaam, colWaarde });
        dataGrid.EnableHeadersVisualStyles = false;
        dataGrid.GridColor = Color.White;
        dataGrid.Location = new Point(8, 32);
        dataGrid.Name = "dataGrid";
        dataGrid.RowHeadersVisible = false;
        dataGrid.RowTemplate.Height = 24;
        dataGrid.Size = new Size(490, 421);
        dataGrid.TabIndex = 3;
        // 
        // colVerzenden
        // 
        colVerzenden.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        colVerzenden.FalseValue = "False";
        colVerzenden.HeaderText = "Verzenden";
        colVerzenden.Name = "Verzenden";
        colVerzenden.Resizable = DataGridViewTriState.True;
        colVerzenden.TrueValue = "True";
        colVerzenden.Width = 60;
        // 
        // colNaam
        // 
        colNaam.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        colNaam.HeaderText = "Naam";
        colNaam.Name = "colNaam";
        colNaam.ReadOnly = true;
        colNaam.Width = 150;
        // 
        // colWaarde
        // 
        colWaarde.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        colWaarde.HeaderText = "Waarde";
        colWaarde.Name = "colWaarde";
        colWaarde.ReadOnly = true;
        // 
        // summaryTextBox
        // 
        summaryTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        summaryTextBox.BorderStyle = BorderStyle.FixedSingle;
        summaryTextBox.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        summaryTextBox.Location = new Point(506, 394);
        summaryTextBox.Name = "summaryTextBox";
        summaryTextBox.Size = new Size(270, 22);
        summaryTextBox.TabIndex = 4;
        // 
        // inputTextBox
        // 
        inputTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        inputTextBox.BorderStyle = BorderStyle.FixedSingle;
        inputTextBox.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        inputTextBox.Location = new Point(506, 32);
        inputTextBox.Margin = new Padding(2);
        inputTextBox.Multiline = true;
        inputTextBox.Name = "inputTextBox";
        inputTextBox.Size = new Size(270, 330);
        inputTextBox.TabIndex = 2;
        inputTextBox.Text = "";
        inputTextBox.Enter += new EventHandler(btnBeschrijving_Enter);
        inputTextBox.Leave += new EventHandler(btnBeschrijving_Leave);
        // 
        // lblDetails
        // 
        lblDetails.AutoSize = true;
        lblDetails.BackColor = Color.White;
        lblDetails.BorderStyle = BorderStyle.FixedSingle;
        lblDetails.ForeColor = Color.FromArgb(0, 122, 204);
        lblDetails.Location = new Point(110, 8);
        lblDetails.Margin = new Padding(2, 0, 2, 0);
        lblDetails.Name = "lblDetails";
        lblDetails.Padding = new Padding(6, 3, 6, 3);
        lblDetails.Size = new Size(60, 21);
        lblDetails.TabIndex = 8;
        lblDetails.Text = "Details";
        lblDetails.Click += new EventHandler(palControls_DoubleClick_1);
        // 
        // txtException
        // 
        txtException.BackColor = SystemColors.Window;
        txtException.BorderStyle = BorderStyle.None;
        txtException.DetectUrls = false;
        txtException.Dock = DockStyle.Fill;
        txtException.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        txtException.Location = new Point(0, 0);
        txtException.Margin = new Padding(2);
        txtException.Name = "txtException";
        txtException.ReadOnly = true;
        txtException.Size = new Size(488, 419);
        txtException.TabIndex = 9;
        txtException.Text = "";
        txtException.WordWrap = false;
        // 
        // pnlDetails
        // 
        pnlDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        pnlDetails.BackColor = Color.White;
        pnlDetails.BorderStyle = BorderStyle.FixedSingle;
        pnlDetails.Controls.Add(txtException);
        pnlDetails.Controls.Add(cancelButton);
        pnlDetails.Location = new Point(8, 32);
        pnlDetails.Margin = new Padding(2);
        pnlDetails.Name = "pnlDetails";
        pnlDetails.Size = new Size(490, 421);
        pnlDetails.TabIndex = 14;
        // 
        // label1
        // 
        label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        label1.AutoSize = true;
        label1.BackColor = Color.FromArgb(0, 122, 204);
        label1.BorderStyle = BorderStyle.FixedSingle;
        label1.ForeColor = Color.White;
        label1.Location = new Point(506, 8);
        label1.Margin = new Padding(2, 0, 2, 0);
        label1.Name = "label1";
        label1.Padding = new Padding(6, 3, 6, 3);
        label1.Size = new Size(82, 21);
        label1.TabIndex = 15;
        label1.Text = "Bijschrijven";
        // 
        // label4
        // 
        label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        label4.AutoSize = true;
        label4.BackColor = Color.FromArgb(0, 122, 204);
        label4.BorderStyle = BorderStyle.FixedSingle;
        label4.ForeColor = Color.White;
        label4.Location = new Point(506, 370);
        label4.Margin = new Padding(2, 0, 2, 0);
        label4.Name = "label4";
        label4.Padding = new Padding(6, 3, 6, 3);
        label4.Size = new Size(90, 21);
        label4.TabIndex = 16;
        label4.Text = "Beschrijving";
        // 
        // pnlBottom
        // 
        pnlBottom.BackColor = Color.FromArgb(0, 122, 204);
        pnlBottom.Dock = DockStyle.Bottom;
        pnlBottom.Location = new Point(0, 457);
        pnlBottom.Margin = new Padding(2);
        pnlBottom.Name = "pnlBottom";
        pnlBottom.Size = new Size(784, 5);
        pnlBottom.TabIndex = 17;
        // 
        // cancelButton
        // 
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.FlatAppearance.BorderColor = Color.Black;
        cancelButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(400, 6);
        cancelButton.Margin = new Padding(2);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 23;
        cancelButton.TabStop = false;
        cancelButton.Text = "Sluiten";
        cancelButton.UseVisualStyleBackColor = false;
        // 
        // CrashReportForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(784, 462);
        Controls.Add(pnlBottom);
        Controls.Add(label4);
        Controls.Add(label1);
        Controls.Add(lblDetails);
        Controls.Add(lblSamenvatting);
        Controls.Add(summaryTextBox);
        Controls.Add(lblDraroRa);
        Controls.Add(btnOVersturen);
        Controls.Add(inputTextBox);
        Controls.Add(pnlDetails);
        Controls.Add(dataGrid);
        Margin = new Padding(2);
        MinimumSize = new Size(800, 500);
        Name = "CrashReportForm";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Foutmelding";
        TopMost = true;
        ((System.ComponentModel.ISupportInitialize)dataGrid).EndInit();
        pnlDetails.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

}
