/*
 * A dialog for editing the shared NewQueryTemplateSettings instance. The constructor builds the
 * controls and copies the stored template text and enabled flag into them. The Shown handler
 * focuses the text box and restores the saved caret line and column. ApplySettings writes the
 * text, flag and caret position back to the settings.
 */
using SSMSToolsPackFeatures.NewQueryTemplate;
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class NewQueryTemplateForm : SettingsDialogBase {

    private PackageContext _context;
    private System.ComponentModel.IContainer components;
    private Label lblInfo;
    private LineAwareTextBox txtNewQueryTemplate;
    private Panel pnlTemplate;
    private CheckBox chkEnabled;
    private Button btnFilterSyntax;

    public NewQueryTemplateForm(PackageContext context) {
        _context = context;
        InitializeComponent();
        LoadSettings();
    }

    private void LoadSettings() {
        base.LocalSettings = NewQueryTemplateSettings.Instance();
        chkEnabled.Checked = NewQueryTemplateSettings.Instance().Enabled;
        txtNewQueryTemplate.Text = NewQueryTemplateSettings.Instance().NewQueryTemplate;
    }

    protected override bool ApplySettings() {
        txtNewQueryTemplate.SelectionLength = ConstantProvider.fn(0);
        // The base result is returned, but the template values below are written whatever it is.
        bool result = base.ApplySettings();
        NewQueryTemplateSettings.Instance().NewQueryTemplate = txtNewQueryTemplate.Text;
        NewQueryTemplateSettings.Instance().Enabled = chkEnabled.Checked;
        // The caret is captured at apply time so the next Shown event can put it back.
        NewQueryTemplateSettings.Instance().CaretLine = txtNewQueryTemplate.CurrentLine;
        NewQueryTemplateSettings.Instance().CaretColumn = txtNewQueryTemplate.CurrentColumn;
        return result;
    }

    private void NewQueryTemplateForm_Shown(object sender, EventArgs e) {
        txtNewQueryTemplate.Focus();
        txtNewQueryTemplate.SelectLineColumn(NewQueryTemplateSettings.Instance().CaretLine, NewQueryTemplateSettings.Instance().CaretColumn);
    }

    private void btnFilterSyntax_Click(object sender, EventArgs e) {
        using(var frm = new ReplacementTextsForm(_context))
            frm.ShowDialog();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        lblInfo = new Label();
        txtNewQueryTemplate = new LineAwareTextBox();
        pnlTemplate = new Panel();
        chkEnabled = new CheckBox();
        btnFilterSyntax = new Button();
        pnlTemplate.SuspendLayout();
        base.SuspendLayout();

        lblInfo.Anchor = (AnchorStyles)ConstantProvider.fn(36);
        lblInfo.BackColor = SystemColors.Control;
        lblInfo.BorderStyle = (BorderStyle)ConstantProvider.fn(1);
        lblInfo.Font = new Font(StringTable.fj(45364), ConstantProvider.fp(6), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        lblInfo.ForeColor = SystemColors.ControlText;
        lblInfo.Location = new Point(ConstantProvider.fn(49), ConstantProvider.fn(49));
        lblInfo.Name = StringTable.fj(45443);
        lblInfo.Size = new Size(ConstantProvider.fn(397), ConstantProvider.fn(50));
        lblInfo.TabIndex = ConstantProvider.fn(218);
        lblInfo.Text = StringTable.fj(45452);
        lblInfo.TextAlign = (ContentAlignment)ConstantProvider.fn(34);

        txtNewQueryTemplate.AcceptsTab = ConstantProvider.fn(1) != 0;
        txtNewQueryTemplate.BorderStyle = (BorderStyle)ConstantProvider.fn(0);
        txtNewQueryTemplate.Dock = (DockStyle)ConstantProvider.fn(22);
        txtNewQueryTemplate.Font = new Font(StringTable.fj(45583), ConstantProvider.fp(19), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        txtNewQueryTemplate.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
        txtNewQueryTemplate.Margin = new Padding(ConstantProvider.fn(4));
        txtNewQueryTemplate.Name = StringTable.fj(45587);
        txtNewQueryTemplate.Size = new Size(ConstantProvider.fn(450), ConstantProvider.fn(85));
        txtNewQueryTemplate.TabIndex = ConstantProvider.fn(109);
        txtNewQueryTemplate.Text = "";
        txtNewQueryTemplate.WordWrap = ConstantProvider.fn(0) != 0;

        pnlTemplate.Anchor = (AnchorStyles)ConstantProvider.fn(35);
        pnlTemplate.BorderStyle = (BorderStyle)ConstantProvider.fn(1);
        pnlTemplate.Controls.Add(txtNewQueryTemplate);
        pnlTemplate.Location = new Point(ConstantProvider.fn(49), ConstantProvider.fn(130));
        pnlTemplate.Margin = new Padding(ConstantProvider.fn(4));
        pnlTemplate.Name = StringTable.fj(45396);
        pnlTemplate.Size = new Size(ConstantProvider.fn(66), ConstantProvider.fn(451));
        pnlTemplate.TabIndex = ConstantProvider.fn(182);

        chkEnabled.Anchor = (AnchorStyles)ConstantProvider.fn(45);
        chkEnabled.AutoSize = ConstantProvider.fn(1) != 0;
        chkEnabled.BackColor = SystemColors.Control;
        chkEnabled.FlatAppearance.BorderColor = Color.Black;
        chkEnabled.ForeColor = SystemColors.ControlText;
        chkEnabled.Location = new Point(ConstantProvider.fn(75), ConstantProvider.fn(76));
        chkEnabled.Name = StringTable.fj(45391);
        chkEnabled.Padding = new Padding(ConstantProvider.fn(22), ConstantProvider.fn(0), ConstantProvider.fn(0), ConstantProvider.fn(0));
        chkEnabled.Size = new Size(ConstantProvider.fn(77), ConstantProvider.fn(78));
        chkEnabled.TabIndex = ConstantProvider.fn(81);
        chkEnabled.Text = StringTable.fj(45427);
        chkEnabled.UseVisualStyleBackColor = ConstantProvider.fn(0) != 0;

        btnFilterSyntax.Anchor = (AnchorStyles)ConstantProvider.fn(54);
        btnFilterSyntax.Location = new Point(ConstantProvider.fn(452), ConstantProvider.fn(82));
        btnFilterSyntax.Name = StringTable.fj(45405);
        btnFilterSyntax.Size = new Size(ConstantProvider.fn(273), ConstantProvider.fn(84));
        btnFilterSyntax.TabIndex = ConstantProvider.fn(88);
        btnFilterSyntax.Text = StringTable.fj(45544);
        btnFilterSyntax.UseVisualStyleBackColor = ConstantProvider.fn(1) != 0;
        btnFilterSyntax.Click += new EventHandler(btnFilterSyntax_Click);

        base.AutoScaleDimensions = new SizeF(ConstantProvider.fp(7), ConstantProvider.fp(8));
        base.ClientSize = new Size(ConstantProvider.fn(104), ConstantProvider.fn(105));
        base.Controls.Add(btnFilterSyntax);
        base.Controls.Add(chkEnabled);
        base.Controls.Add(pnlTemplate);
        base.Controls.Add(lblInfo);
        base.Margin = new Padding(ConstantProvider.fn(17));
        base.Name = StringTable.fj(45628);
        this.Text = StringTable.fj(45607);
        this.Shown += new EventHandler(NewQueryTemplateForm_Shown);
        base.Controls.SetChildIndex(lblInfo, ConstantProvider.fn(0));
        base.Controls.SetChildIndex(pnlTemplate, ConstantProvider.fn(0));
        base.Controls.SetChildIndex(chkEnabled, ConstantProvider.fn(0));
        base.Controls.SetChildIndex(btnFilterSyntax, ConstantProvider.fn(0));
        pnlTemplate.ResumeLayout(ConstantProvider.fn(0) != 0);
        base.ResumeLayout(ConstantProvider.fn(0) != 0);
        base.PerformLayout();
    }
}
