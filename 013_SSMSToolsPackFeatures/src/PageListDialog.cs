/*
 * Shows a borderless dialog listing label, value and tag rows taken from StateHolder2 items, with
 * OK, Cancel and a button that opens the server connection dialog. The constructor calls
 * InitializeControl first, because the grid and labels must exist before rows and caption text are
 * set. The dialog closes through the DialogResult on the OK and Cancel buttons or through the
 * form-level key handler. With no system caption, the window is moved by dragging the title label.
 * When a parent control is given, the header takes its color from that parent.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using PostSharp.Extensibility;
using SSMSToolsPack.AddIn;

[AddOnGeneratedErrorsAspect(AttributeTargetMemberAttributes = MulticastAttributes.Instance)]
internal sealed class PageListDialog : Form
{
    private IContainer components = null;
    private Panel pnlMain;
    private DataGridView dgvServers;
    private Panel pnlButtons;
    private Button btnOk;
    private Button btnCancel;
    private Label lblTitle;
    private Button btnConnect;
    private Label lblInfo;
    private Panel pnlHeader;
    private Label lblCaption;
    private DataGridViewTextBoxColumn colLabel;
    private DataGridViewTextBoxColumn colValue;
    private DataGridViewTextBoxColumn colTag;

    /// <summary>
    /// Each item becomes one grid row, in list order. The list must hold at least one item, because
    /// cell 0,0 is read right after the rows are added. text replaces the default caption, and
    /// parent may be null.
    /// </summary>
    public PageListDialog(IList<StateHolder2> l, Control parent, string text)
    {
        InitializeControl();
        this.DialogResult = System.Windows.Forms.DialogResult.OK;

        foreach (StateHolder2 ci in l)
        {
            dgvServers.Rows.Add(ci.Label, ci.Value, ci.Tag); //закгружаем в таблицу
        }
        // With an empty list, row 0 does not exist and this indexer throws, so the one-item
        // precondition starts here.
        dgvServers[0, 0].Selected = false;

        lblCaption.Text = text;
        // The current cell is cleared and the header tinted only when a parent is supplied; with
        // null, the grid keeps its first cell current and the header stays white.
        if (parent != null)
        {
            dgvServers.CurrentCell = null;
            Color fc = WindowColorHelper.FindControlColor(parent);
            pnlHeader.BackColor = fc;
            // The caption label sits on the tinted header panel, so its own background is kept
            // white rather than inheriting the new panel color.
            lblCaption.BackColor = System.Drawing.Color.White;
        }
    }

    #region Form event handlers

    /// <summary>
    /// Wired to the title label's MouseDown, since the form has no border or caption to drag by.
    /// </summary>
    void LookForInSourceCodeDlgMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == System.Windows.Forms.MouseButtons.Left)
        {
            // Mouse capture is released first, then a caption hit is sent to this form's handle.
            // Windows treats this as a press on a title bar and runs its own move loop, so the
            // borderless form follows the mouse until the button is released.
            Twosome.ReleaseCapture();
            // this.Handle (handle of this Form)
            // WM_NCLBUTTONDOWN = 0xA1
            // HT_CAPTION = 0x2
            Twosome.SendMessage(this.Handle, 0xA1, 2, 0);
        }
    }

    /// <summary>
    /// Only sees keys pressed inside the grid because KeyPreview is on; without it, the grid would
    /// consume them first.
    /// </summary>
    void LookForInSourceCodeDlgKeyDown(object sender, KeyEventArgs e)
    {
        // Escape, with or without Shift, and Ctrl+F3 all give Cancel. Escape is also covered by
        // CancelButton.
        if (e.KeyCode == Keys.Escape || (e.Shift && e.KeyCode == Keys.Escape) || (e.Control && e.KeyCode == Keys.F3))
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        else if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == System.Windows.Forms.Keys.Enter)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
    }

    /// <summary>
    /// The connect dialog is shown modally and disposed when it closes, whichever way it is
    /// dismissed.
    /// </summary>
    void Button1Click(object sender, EventArgs e)
    {
        using (ConnectToServerDlg dlg = new ConnectToServerDlg())
        {
            dlg.ShowDialog();
        }
    }

    #endregion

    /// <summary>
    /// Only the components container is disposed here; the child controls are disposed by the base
    /// Form through its Controls collection.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds every control, sets layout and wires events; run once, from the constructor.
    /// </summary>
    private void InitializeControl()
    {
        DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle valueCellStyle = new DataGridViewCellStyle();
        this.pnlMain = new Panel();
        this.dgvServers = new DataGridView();
        this.pnlHeader = new Panel();
        this.lblCaption = new Label();
        this.pnlButtons = new Panel();
        this.lblInfo = new Label();
        this.btnConnect = new Button();
        this.btnCancel = new Button();
        this.btnOk = new Button();
        this.lblTitle = new Label();
        this.colLabel = new DataGridViewTextBoxColumn();
        this.colValue = new DataGridViewTextBoxColumn();
        this.colTag = new DataGridViewTextBoxColumn();
        // Layout is suspended and the grid put in init mode until all properties are set, so
        // docking is computed once at the end rather than after each assignment.
        this.pnlMain.SuspendLayout();
        ((ISupportInitialize)this.dgvServers).BeginInit();
        this.pnlHeader.SuspendLayout();
        this.pnlButtons.SuspendLayout();
        this.SuspendLayout();
        //
        // pnlMain
        //
        this.pnlMain.BorderStyle = BorderStyle.FixedSingle;
        // Docked controls are laid out from the last added to the first, so lblTitle takes the
        // top, pnlButtons the bottom and pnlHeader the top below the title. dgvServers, added
        // first, fills what remains. Changing this add order changes the stacking.
        this.pnlMain.Controls.Add(this.dgvServers);
        this.pnlMain.Controls.Add(this.pnlHeader);
        this.pnlMain.Controls.Add(this.pnlButtons);
        this.pnlMain.Controls.Add(this.lblTitle);
        this.pnlMain.Dock = DockStyle.Fill;
        this.pnlMain.Location = new Point(0, 0);
        this.pnlMain.Name = StringTable.GetString(65965);
        // Worked size: 300 high less 2 for the single border leaves 298; title 25, header 25 and
        // buttons 35 take 85, leaving 213 for the grid, matching its Size below.
        this.pnlMain.Size = new Size(400, 300);
        this.pnlMain.TabIndex = 0;
        //
        // dgvServers
        //
        this.dgvServers.AllowUserToAddRows = false;
        this.dgvServers.AllowUserToDeleteRows = false;
        alternatingCellStyle.BackColor = Color.WhiteSmoke;
        this.dgvServers.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
        this.dgvServers.BackgroundColor = Color.White;
        this.dgvServers.BorderStyle = BorderStyle.None;
        this.dgvServers.CellBorderStyle = DataGridViewCellBorderStyle.None;
        this.dgvServers.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        this.dgvServers.ColumnHeadersHeight = 25;
        this.dgvServers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.dgvServers.Columns.AddRange(new DataGridViewColumn[] {
            this.colLabel,
            this.colValue,
            this.colTag});
        this.dgvServers.Dock = DockStyle.Fill;
        this.dgvServers.EditMode = DataGridViewEditMode.EditOnEnter;
        this.dgvServers.Location = new Point(0, 50);
        this.dgvServers.MultiSelect = false;
        this.dgvServers.Name = StringTable.GetString(65962);
        this.dgvServers.ReadOnly = true;
        this.dgvServers.RowHeadersVisible = false;
        this.dgvServers.RowTemplate.Height = 20;
        this.dgvServers.RowTemplate.ReadOnly = true;
        this.dgvServers.Size = new Size(398, 213);
        this.dgvServers.TabIndex = 0;
        this.dgvServers.TabStop = false;
        //
        // pnlHeader
        //
        this.pnlHeader.BackColor = Color.White;
        this.pnlHeader.Controls.Add(this.lblCaption);
        this.pnlHeader.Dock = DockStyle.Top;
        this.pnlHeader.Location = new Point(0, 25);
        this.pnlHeader.Name = StringTable.GetString(65976);
        this.pnlHeader.Size = new Size(398, 25);
        this.pnlHeader.TabIndex = 3;
        //
        // lblCaption
        //
        this.lblCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblCaption.Location = new Point(0, 5);
        this.lblCaption.Name = StringTable.GetString(65969);
        this.lblCaption.Size = new Size(392, 13);
        this.lblCaption.TabIndex = 0;
        this.lblCaption.Text = StringTable.GetString(65951);
        this.lblCaption.TextAlign = ContentAlignment.MiddleLeft;
        //
        // pnlButtons
        //
        this.pnlButtons.Controls.Add(this.lblInfo);
        this.pnlButtons.Controls.Add(this.btnConnect);
        this.pnlButtons.Controls.Add(this.btnCancel);
        this.pnlButtons.Controls.Add(this.btnOk);
        this.pnlButtons.Dock = DockStyle.Bottom;
        this.pnlButtons.Location = new Point(0, 263);
        this.pnlButtons.Name = StringTable.GetString(65940);
        this.pnlButtons.Size = new Size(398, 35);
        this.pnlButtons.TabIndex = 1;
        //
        // lblInfo
        //
        this.lblInfo.AutoSize = true;
        this.lblInfo.Location = new Point(130, 1);
        this.lblInfo.Name = StringTable.GetString(65901);
        this.lblInfo.Size = new Size(0, 13);
        this.lblInfo.TabIndex = 3;
        this.lblInfo.Text = StringTable.GetString(65898);
        //
        // btnConnect
        //
        this.btnConnect.Anchor = AnchorStyles.Bottom;
        this.btnConnect.Location = new Point(5, 5);
        this.btnConnect.Name = StringTable.GetString(65880);
        this.btnConnect.Size = new Size(120, 23);
        this.btnConnect.TabIndex = 1;
        this.btnConnect.Text = StringTable.GetString(65837);
        this.btnConnect.UseVisualStyleBackColor = true;
        this.btnConnect.Click += new EventHandler(this.Button1Click);
        //
        // btnCancel
        //
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // Clicking this button closes a modal dialog with Cancel; no click handler is needed.
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new Point(230, 5);
        this.btnCancel.Name = StringTable.GetString(65829);
        this.btnCancel.Size = new Size(75, 23);
        this.btnCancel.TabIndex = 2;
        this.btnCancel.Text = StringTable.GetString(65826);
        this.btnCancel.UseVisualStyleBackColor = true;
        //
        // btnOk
        //
        this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // Clicking this button closes a modal dialog with OK, the same result the Enter key gives.
        this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOk.Location = new Point(311, 5);
        this.btnOk.Name = StringTable.GetString(65843);
        this.btnOk.Size = new Size(75, 23);
        this.btnOk.TabIndex = 0;
        this.btnOk.Text = StringTable.GetString(65801);
        this.btnOk.UseVisualStyleBackColor = true;
        //
        // lblTitle
        //
        this.lblTitle.BackColor = Color.FromArgb(0, 122, 204);
        this.lblTitle.Dock = DockStyle.Top;
        this.lblTitle.Font = new Font(StringTable.GetString(65822), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
        this.lblTitle.ForeColor = Color.White;
        this.lblTitle.Location = new Point(0, 0);
        this.lblTitle.Name = StringTable.GetString(65765);
        this.lblTitle.Size = new Size(398, 25);
        this.lblTitle.TabIndex = 2;
        this.lblTitle.Text = StringTable.GetString(65788);
        this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
        // Only this title label starts a drag; the header, grid and buttons do not.
        this.lblTitle.MouseDown += new MouseEventHandler(this.LookForInSourceCodeDlgMouseDown);
        //
        // colLabel
        //
        this.colLabel.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.colLabel.HeaderText = StringTable.GetString(65688);
        this.colLabel.Name = StringTable.GetString(65637);
        this.colLabel.ReadOnly = true;
        this.colLabel.Width = 60;
        //
        // colValue
        //
        this.colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        valueCellStyle.Font = new Font(StringTable.GetString(65822), 8.25F);
        valueCellStyle.WrapMode = DataGridViewTriState.True;
        this.colValue.DefaultCellStyle = valueCellStyle;
        this.colValue.HeaderText = StringTable.GetString(65653);
        this.colValue.Name = StringTable.GetString(65611);
        this.colValue.ReadOnly = true;
        this.colValue.Width = 200;
        //
        // colTag
        //
        this.colTag.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.colTag.HeaderText = StringTable.GetString(65627);
        this.colTag.Name = StringTable.GetString(65618);
        this.colTag.ReadOnly = true;
        this.colTag.Width = 114;
        //
        // PageListDialog
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        // Escape also triggers this button's Cancel result, independently of the key handler.
        this.CancelButton = this.btnCancel;
        this.ClientSize = new Size(400, 300);
        this.Controls.Add(this.pnlMain);
        // No border means no system caption, which is why dragging is implemented by hand on
        // lblTitle.
        this.FormBorderStyle = FormBorderStyle.None;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetString(65574);
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringTable.GetString(65541);
        this.KeyDown += new KeyEventHandler(this.LookForInSourceCodeDlgKeyDown);
        // Layout resumes in reverse of suspension, with the grid's EndInit in between.
        // PerformLayout is forced only on the button panel, where lblInfo auto-sizes.
        this.pnlMain.ResumeLayout(false);
        ((ISupportInitialize)this.dgvServers).EndInit();
        this.pnlHeader.ResumeLayout(false);
        this.pnlButtons.ResumeLayout(false);
        this.pnlButtons.PerformLayout();
        this.ResumeLayout(false);
    }
}
