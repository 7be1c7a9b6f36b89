/*
 * Shows a borderless modal dialog that lists entries in a read-only three-column grid, with a
 * prompt above it on a panel that can take the owner control's color. The form starts out with a
 * Cancel result, so only the OK button or Ctrl+C report OK. The teal title label stands in for the
 * missing caption as a drag handle, and a button opens a separate options dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
internal sealed class SelectionForm : Form
{
    private IContainer components;
    private Panel gridPanel;
    private DataGridView grid;
    private Panel buttonPanel;
    private Button cancelButton;
    private Button okButton;
    private Label titleLabel;
    private Button setColorButton;
    private Label noteLabel;
    private Panel colorPanel;
    private Label promptLabel;
    private DataGridViewTextBoxColumn nameColumn;
    private DataGridViewTextBoxColumn valueColumn;
    private DataGridViewTextBoxColumn descriptionColumn;

    public SelectionForm(IList<ListEntry> entries, Control owner, string prompt)
    {
        this.InitializeComponent();
        base.DialogResult = DialogResult.Cancel;
        foreach (ListEntry entry in entries)
        {
            this.grid.Rows.Add(new object[] { entry.Name, entry.Value, entry.Description });
        }
        // Clears the grid's automatic first-cell selection so no row is highlighted, and relies on
        // at least one entry being present.
        this.grid[0, 0].Selected = false;
        this.grid.CurrentCell = null;
        this.promptLabel.Text = prompt;
        if (owner != null)
        {
            // Only an owner tints the panel, and the prompt label stays white on top of it.
            Color color = WindowColorResolver.GetControlColor(owner);
            this.colorPanel.BackColor = color;
            this.promptLabel.BackColor = Color.White;
        }
    }

    private void setColorButton_Click(object sender, EventArgs e)
    {
        using (EdPlusOptionsForm optionsForm = new EdPlusOptionsForm())
        {
            optionsForm.ShowDialog();
        }
    }

    private void titleLabel_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            NativeMethods.ReleaseCapture();
            // Releasing mouse capture and then sending WM_NCLBUTTONDOWN with HTCAPTION (2) makes
            // Windows drag the borderless form as if its caption were grabbed.
            NativeMethods.SendMessage(this.Handle, 0xA1, 2, 0);
        }
    }

    /// <summary>
    /// KeyPreview is on, so these keys reach the form even while the grid has focus.
    /// </summary>
    private void SelectionForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            base.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        else if (e.Control && (e.KeyCode == Keys.C))
        {
            base.DialogResult = DialogResult.OK;
            this.Close();
        }
        else if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter))
        {
            // Enter closes with Cancel, not OK.
            base.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing && (this.components != null)))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        DataGridViewCellStyle style = new DataGridViewCellStyle();
        DataGridViewCellStyle style2 = new DataGridViewCellStyle();
        this.gridPanel = new Panel();
        this.grid = new DataGridView();
        this.colorPanel = new Panel();
        this.promptLabel = new Label();
        this.buttonPanel = new Panel();
        this.noteLabel = new Label();
        this.setColorButton = new Button();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.titleLabel = new Label();
        this.nameColumn = new DataGridViewTextBoxColumn();
        this.valueColumn = new DataGridViewTextBoxColumn();
        this.descriptionColumn = new DataGridViewTextBoxColumn();
        this.gridPanel.SuspendLayout();
        ((ISupportInitialize)this.grid).BeginInit();
        this.colorPanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        base.SuspendLayout();
        this.gridPanel.BorderStyle = BorderStyle.FixedSingle;
        this.gridPanel.Controls.Add(this.grid);
        this.gridPanel.Controls.Add(this.colorPanel);
        this.gridPanel.Controls.Add(this.buttonPanel);
        this.gridPanel.Controls.Add(this.titleLabel);
        this.gridPanel.Dock = DockStyle.Fill;
        this.gridPanel.Location = new Point(0, 0);
        this.gridPanel.Name = "pnlGrid";
        this.gridPanel.Size = new Size(0x16c, 0xf5);
        this.gridPanel.TabIndex = 0;
        this.grid.AllowUserToAddRows = false;
        this.grid.AllowUserToDeleteRows = false;
        style.BackColor = Color.WhiteSmoke;
        this.grid.AlternatingRowsDefaultCellStyle = style;
        this.grid.BackgroundColor = Color.White;
        this.grid.BorderStyle = BorderStyle.None;
        this.grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
        this.grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        this.grid.ColumnHeadersHeight = 0x75;
        this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.grid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn, this.valueColumn, this.descriptionColumn });
        this.grid.Dock = DockStyle.Fill;
        this.grid.EditMode = DataGridViewEditMode.EditOnEnter;
        this.grid.Location = new Point(0, 0x177);
        this.grid.MultiSelect = false;
        this.grid.Name = "grid";
        this.grid.ReadOnly = true;
        this.grid.RowHeadersVisible = false;
        this.grid.RowTemplate.Height = 0x97;
        this.grid.RowTemplate.ReadOnly = true;
        this.grid.Size = new Size(0x150, 0x178);
        this.grid.TabIndex = 0;
        this.grid.TabStop = false;
        this.colorPanel.BackColor = Color.White;
        this.colorPanel.Controls.Add(this.promptLabel);
        this.colorPanel.Dock = DockStyle.Top;
        this.colorPanel.Location = new Point(0, 260);
        this.colorPanel.Name = "clrPnl";
        this.colorPanel.Size = new Size(0x150, 0x75);
        this.colorPanel.TabIndex = 3;
        this.promptLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        this.promptLabel.Location = new Point(0, 5);
        this.promptLabel.Name = "prmpt";
        this.promptLabel.Size = new Size(0x243, 0x23);
        this.promptLabel.TabIndex = 0;
        this.promptLabel.Text = "General";
        this.promptLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.buttonPanel.Controls.Add(this.noteLabel);
        this.buttonPanel.Controls.Add(this.setColorButton);
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = DockStyle.Bottom;
        this.buttonPanel.Location = new Point(0, 0x17a);
        this.buttonPanel.Name = "btnPnl";
        this.buttonPanel.Size = new Size(0x150, 0x49);
        this.buttonPanel.TabIndex = 1;
        this.noteLabel.AutoSize = true;
        this.noteLabel.Location = new Point(0xb7, 0x2e);
        this.noteLabel.Name = "prmpt2";
        this.noteLabel.Size = new Size(0x195, 0x107);
        this.noteLabel.TabIndex = 200;
        this.noteLabel.Text = "(External controls must call ThemeConfiguration.ApplyTheme on any new SQL Output Window tabs.)";
        this.setColorButton.Anchor = AnchorStyles.Top;
        this.setColorButton.Location = new Point(5, 5);
        this.setColorButton.Name = "btnSet";
        this.setColorButton.Size = new Size(0xfc, 0x3f);
        this.setColorButton.TabIndex = 1;
        this.setColorButton.Text = "&Set Background Color...";
        this.setColorButton.UseVisualStyleBackColor = true;
        this.setColorButton.Click += new EventHandler(this.setColorButton_Click);
        this.okButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(0xe0, 5);
        this.okButton.Name = "btnOK";
        this.okButton.Size = new Size(0x44, 0x3f);
        this.okButton.TabIndex = 2;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.cancelButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(0x19e, 5);
        this.cancelButton.Name = "btnCancel";
        this.cancelButton.Size = new Size(0x44, 0x3f);
        this.cancelButton.TabIndex = 0;
        this.cancelButton.Text = "&Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.titleLabel.BackColor = Color.FromArgb(0, 0x83, 0x84);
        this.titleLabel.Dock = DockStyle.Top;
        this.titleLabel.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x3e);
        this.titleLabel.ForeColor = Color.White;
        this.titleLabel.Location = new Point(0, 0);
        this.titleLabel.Name = "txt";
        this.titleLabel.Size = new Size(0x150, 260);
        this.titleLabel.TabIndex = 2;
        this.titleLabel.Text = "SQL Editor Output Window";
        this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.titleLabel.MouseDown += new MouseEventHandler(this.titleLabel_MouseDown);
        this.nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        this.nameColumn.HeaderText = "Description";
        this.nameColumn.Name = "Description";
        this.nameColumn.ReadOnly = true;
        this.nameColumn.Width = 0x1a5;
        this.valueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        style2.Font = new Font("Microsoft Sans Serif", 6f);
        style2.WrapMode = DataGridViewTriState.True;
        this.valueColumn.DefaultCellStyle = style2;
        this.valueColumn.HeaderText = "Color";
        this.valueColumn.Name = "Color";
        this.valueColumn.ReadOnly = true;
        this.valueColumn.Width = 580;
        this.descriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        this.descriptionColumn.HeaderText = "Example";
        this.descriptionColumn.Name = "Example";
        this.descriptionColumn.ReadOnly = true;
        this.descriptionColumn.Width = 0x9e;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        base.ClientSize = new Size(0x16c, 0xf5);
        base.Controls.Add(this.gridPanel);
        this.FormBorderStyle = FormBorderStyle.None;
        base.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        base.Name = "RsltsClrChg";
        this.ShowIcon = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Set Theme";
        this.KeyDown += new KeyEventHandler(this.SelectionForm_KeyDown);
        this.gridPanel.ResumeLayout(false);
        ((ISupportInitialize)this.grid).EndInit();
        this.colorPanel.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.buttonPanel.PerformLayout();
        base.ResumeLayout(false);
    }
}
