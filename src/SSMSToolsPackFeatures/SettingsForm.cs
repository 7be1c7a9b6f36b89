using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Licensing;

internal sealed partial class SettingsForm : Form
{
  private ConfirmHandler confirmHandler;
  private IContainer components;
  private TabPage activateTab;
  private CheckBox chbStartup;
  private Panel oContainer;
  private Label lblUnlink;
  private Button btnUnlink;
  private TextBox txtResult;
  private Panel pnlActivationKey;
  private TextBox tbxActivationKey;
  private Button btnActivateKey;
  private Button btnDemo;
  private Button btnLinkLicense;
  private Label lblActivateKey;
  private Panel pnlUnlink;
  private Panel pnlDemo;
  private Label lblDemo;
  private Panel pnlActivateKey;
  private Panel pnlLinkLicense;
  private Label lblLinkLicense;
  private DataGridView dgvState;
  private Button btnClose;
  private Panel pnlBottom;
  private Label lblRedeem;
  private DataGridViewTextBoxColumn clmHeaders;
  private DataGridViewTextBoxColumn clmValues;

  private void btnClose_Click(object sender, EventArgs e)
  {
    LicensingSettings.GetInstance().ShowAtStartup = this.chbStartup.Checked;
    LicensingSettings.GetInstance().Save();
  }

  private void btnLinkLicense_Click(object sender, EventArgs e)
  {
    try
    {
      this.confirmHandler.a();
    }
    catch (Exception ex)
    {
      this.txtResult.Text = "ERROR:" + Environment.NewLine
        + "License activation deactivated. Unable to remove license file:" + Environment.NewLine
        + Environment.NewLine
        + "${LicenseFilePath}" + Environment.NewLine
        + ex.Message;
    }
  }

  private void btnUnlink_Click(object sender, EventArgs e)
  {
    try
    {
      this.confirmHandler.b();
      this.txtResult.Text = "License activation deactivated (settings removed).\r\nPlease restart Visual Studio according to your requirements.";
    }
    catch (Exception ex)
    {
      this.txtResult.Text = ex.Message;
    }
  }

  private void btnActivateKey_Click(object sender, EventArgs e)
  {
    Guid result;
    if (!Guid.TryParse(this.tbxActivationKey.Text, out result))
    {
      this.txtResult.Text = "ERROR:\r\nThe Activation Key is invalid (not parseable as guid).\r\nLicense activation NOT succeeded.";
    }
    else
    {
      try
      {
        Silent.Activate(this.tbxActivationKey.Text);
        this.txtResult.Text = "DONE\r\nLicense activation succeeded (using key).\r\nPlease restart Visual Studio according to your requirements.";
      }
      catch (Exception ex)
      {
        this.txtResult.Text = "ERROR:\r\nLicense activation NOT succeeded.\r\n";
        if (Silent.UseAlternate)
        {
          TextBox textBox = this.txtResult;
          textBox.Text = textBox.Text + "Silent.RegistryActivation = null" + Environment.NewLine + "Activation Key = " + this.tbxActivationKey.Text + Environment.NewLine + "Message=" + Silent.Source;
        }
        else
        {
          TextBox textBox = this.txtResult;
          textBox.Text = textBox.Text + "Activation Key = " + this.tbxActivationKey.Text + Environment.NewLine + "Message=" + Silent.Source;
        }
        TextBox textBox1 = this.txtResult;
        textBox1.Text = textBox1.Text + Environment.NewLine + Environment.NewLine + "Try again.";
        this.txtResult.Text = this.txtResult.Text + Environment.NewLine + "Error occurred:";
        this.txtResult.Text = this.txtResult.Text + Environment.NewLine + ex.Message;
      }
    }
  }

  private void btnDemo_Click(object sender, EventArgs e)
  {
    try
    {
      Silent.ActivateDemo();
      this.txtResult.Text = "DONE\r\nLicense activation succeeded (demo).\r\nPlease restart Visual Studio according to your requirements.";
    }
    catch (Exception ex)
    {
      this.txtResult.Text = "ERROR:\r\nLicense activation NOT succeeded.\r\n";
      TextBox textBox = this.txtResult;
      textBox.Text = textBox.Text + "Silent.RegistryActivation = null" + Environment.NewLine + "Message = " + Silent.Source;
      textBox.Text = textBox.Text + Environment.NewLine + Environment.NewLine + "Try again.";
      textBox.Text = textBox.Text + Environment.NewLine + ex.Message;
    }
  }

  private void SettingsForm_Load(object sender, EventArgs e)
  {
    this.dgvState.CurrentCell = (DataGridViewCell) null;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    DataGridViewCellStyle gridViewCellStyle1 = new DataGridViewCellStyle();
    DataGridViewCellStyle gridViewCellStyle2 = new DataGridViewCellStyle();
    DataGridViewCellStyle gridViewCellStyle3 = new DataGridViewCellStyle();
    DataGridViewCellStyle gridViewCellStyle4 = new DataGridViewCellStyle();
    DataGridViewCellStyle gridViewCellStyle5 = new DataGridViewCellStyle();
    DataGridViewCellStyle gridViewCellStyle6 = new DataGridViewCellStyle();
    this.activateTab = new TabPage();
    this.chbStartup = new CheckBox();
    this.oContainer = new Panel();
    this.lblRedeem = new Label();
    this.pnlDemo = new Panel();
    this.lblDemo = new Label();
    this.btnDemo = new Button();
    this.pnlLinkLicense = new Panel();
    this.btnLinkLicense = new Button();
    this.lblLinkLicense = new Label();
    this.txtResult = new TextBox();
    this.dgvState = new DataGridView();
    this.clmHeaders = new DataGridViewTextBoxColumn();
    this.clmValues = new DataGridViewTextBoxColumn();
    this.pnlUnlink = new Panel();
    this.lblUnlink = new Label();
    this.btnUnlink = new Button();
    this.pnlActivateKey = new Panel();
    this.pnlActivationKey = new Panel();
    this.tbxActivationKey = new TextBox();
    this.btnActivateKey = new Button();
    this.lblActivateKey = new Label();
    this.btnClose = new Button();
    this.pnlBottom = new Panel();
    this.oContainer.SuspendLayout();
    this.pnlDemo.SuspendLayout();
    this.pnlLinkLicense.SuspendLayout();
    ((ISupportInitialize) this.dgvState).BeginInit();
    this.pnlUnlink.SuspendLayout();
    this.pnlActivateKey.SuspendLayout();
    this.pnlActivationKey.SuspendLayout();
    this.SuspendLayout();
    this.activateTab.Location = new Point(4, 0x59);
    this.activateTab.Name = "AcivateTab";
    this.activateTab.Padding = new Padding(3);
    this.activateTab.Size = new Size(0x1a8, 0x1c2);
    this.activateTab.TabIndex = 0;
    this.activateTab.Text = "Activate";
    this.activateTab.UseVisualStyleBackColor = true;
    this.chbStartup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.chbStartup.AutoSize = true;
    this.chbStartup.Location = new Point(0x36, 0x12);
    this.chbStartup.Name = "chbStartup";
    this.chbStartup.Size = new Size(0x30, 0x4e);
    this.chbStartup.TabIndex = 8;
    this.chbStartup.Text = "Display this screen at startup";
    this.chbStartup.UseVisualStyleBackColor = true;
    this.oContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.oContainer.Controls.Add((Control) this.lblRedeem);
    this.oContainer.Controls.Add((Control) this.pnlDemo);
    this.oContainer.Controls.Add((Control) this.pnlLinkLicense);
    this.oContainer.Controls.Add((Control) this.txtResult);
    this.oContainer.Controls.Add((Control) this.dgvState);
    this.oContainer.Controls.Add((Control) this.pnlUnlink);
    this.oContainer.Controls.Add((Control) this.pnlActivateKey);
    this.oContainer.Location = new Point(6, 0x36);
    this.oContainer.Name = "oContainer";
    this.oContainer.Size = new Size(0x1cb, 0x17d);
    this.oContainer.TabIndex = 0x149;
    this.lblRedeem.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.lblRedeem.AutoSize = true;
    this.lblRedeem.Location = new Point(0x1a1, 0x9f);
    this.lblRedeem.Name = "label8";
    this.lblRedeem.Size = new Size(0x51, 0x24);
    this.lblRedeem.TabIndex = 0x189;
    this.lblRedeem.Text = "and redeem Activation Key.";
    this.lblRedeem.TextAlign = ContentAlignment.MiddleLeft;
    this.pnlDemo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.pnlDemo.BackColor = SystemColors.Control;
    this.pnlDemo.Controls.Add((Control) this.lblDemo);
    this.pnlDemo.Controls.Add((Control) this.btnDemo);
    this.pnlDemo.Location = new Point(0, 0x142);
    this.pnlDemo.Name = "panel3";
    this.pnlDemo.Size = new Size(0x157, 0x44);
    this.pnlDemo.TabIndex = 0x11c;
    this.lblDemo.Location = new Point(0x1a5, 0x156);
    this.lblDemo.Name = "label6";
    this.lblDemo.Size = new Size(0x1a5, 0xfe);
    this.lblDemo.TabIndex = 0x1ce;
    this.lblDemo.Text = "- demo license activated from Visual Studio";
    this.lblDemo.TextAlign = ContentAlignment.MiddleLeft;
    this.btnDemo.BackColor = SystemColors.Control;
    this.btnDemo.FlatAppearance.BorderColor = Color.Black;
    this.btnDemo.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
    this.btnDemo.ForeColor = SystemColors.ControlText;
    this.btnDemo.Location = new Point(0, 0);
    this.btnDemo.Margin = new Padding(2);
    this.btnDemo.Name = "tbtActivation03";
    this.btnDemo.Size = new Size(0x157, 0x44);
    this.btnDemo.TabIndex = 6;
    this.btnDemo.Text = "X - Start Demo License (normally used by developers)";
    this.btnDemo.UseVisualStyleBackColor = false;
    this.btnDemo.Click += new EventHandler(this.btnDemo_Click);
    this.pnlLinkLicense.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.pnlLinkLicense.BackColor = SystemColors.Control;
    this.pnlLinkLicense.Controls.Add((Control) this.btnLinkLicense);
    this.pnlLinkLicense.Controls.Add((Control) this.lblLinkLicense);
    this.pnlLinkLicense.Location = new Point(0, 0xfc);
    this.pnlLinkLicense.Name = "panel1";
    this.pnlLinkLicense.Size = new Size(0x157, 0x44);
    this.pnlLinkLicense.TabIndex = 0x11c;
    this.btnLinkLicense.BackColor = Color.FromArgb(0, 0x83, 0x84);
    this.btnLinkLicense.FlatAppearance.BorderColor = Color.Black;
    this.btnLinkLicense.FlatStyle = FlatStyle.Flat;
    this.btnLinkLicense.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte) 238);
    this.btnLinkLicense.ForeColor = Color.White;
    this.btnLinkLicense.Location = new Point(0, 0);
    this.btnLinkLicense.Margin = new Padding(2);
    this.btnLinkLicense.Name = "tbtActivation01";
    this.btnLinkLicense.Size = new Size(0x157, 0x44);
    this.btnLinkLicense.TabIndex = 5;
    this.btnLinkLicense.Text = "Link License File";
    this.btnLinkLicense.UseVisualStyleBackColor = false;
    this.btnLinkLicense.Click += new EventHandler(this.btnLinkLicense_Click);
    this.lblLinkLicense.Location = new Point(0x1a5, 0x43);
    this.lblLinkLicense.Name = "label4";
    this.lblLinkLicense.Size = new Size(110, 0x107);
    this.lblLinkLicense.TabIndex = 0x189;
    this.lblLinkLicense.Text = "- licensed to Developer Express";
    this.lblLinkLicense.TextAlign = ContentAlignment.MiddleLeft;
    this.txtResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    this.txtResult.BackColor = Color.White;
    this.txtResult.BorderStyle = BorderStyle.FixedSingle;
    this.txtResult.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    this.txtResult.ForeColor = Color.DarkRed;
    this.txtResult.Location = new Point(0x15b, 0x34);
    this.txtResult.Multiline = true;
    this.txtResult.Name = "textBox1";
    this.txtResult.ReadOnly = true;
    this.txtResult.Size = new Size(0x70, 0x14a);
    this.txtResult.TabIndex = 7;
    this.dgvState.AllowUserToAddRows = false;
    this.dgvState.AllowUserToDeleteRows = false;
    this.dgvState.AllowUserToResizeRows = false;
    gridViewCellStyle1.BackColor = Color.FromArgb(0x87, 0x87, 0x87);
    gridViewCellStyle1.ForeColor = Color.Black;
    this.dgvState.AlternatingRowsDefaultCellStyle = gridViewCellStyle1;
    this.dgvState.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.dgvState.BackgroundColor = Color.White;
    this.dgvState.CellBorderStyle = DataGridViewCellBorderStyle.None;
    gridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
    gridViewCellStyle2.BackColor = SystemColors.Control;
    gridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    gridViewCellStyle2.ForeColor = SystemColors.WindowText;
    gridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
    gridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
    gridViewCellStyle2.WrapMode = DataGridViewTriState.True;
    this.dgvState.ColumnHeadersDefaultCellStyle = gridViewCellStyle2;
    this.dgvState.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    this.dgvState.ColumnHeadersVisible = false;
    DataGridViewColumnCollection columns = this.dgvState.Columns;
    DataGridViewColumn[] dataGridViewColumnArray = new DataGridViewColumn[2];
    dataGridViewColumnArray[0] = (DataGridViewColumn) this.clmHeaders;
    dataGridViewColumnArray[1] = (DataGridViewColumn) this.clmValues;
    columns.AddRange(dataGridViewColumnArray);
    gridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
    gridViewCellStyle3.BackColor = SystemColors.Window;
    gridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    gridViewCellStyle3.ForeColor = SystemColors.ControlText;
    gridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
    gridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
    gridViewCellStyle3.WrapMode = DataGridViewTriState.False;
    this.dgvState.DefaultCellStyle = gridViewCellStyle3;
    this.dgvState.Location = new Point(0, 0);
    this.dgvState.Name = "dgvState";
    this.dgvState.ReadOnly = true;
    gridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
    gridViewCellStyle4.BackColor = SystemColors.Control;
    gridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    gridViewCellStyle4.ForeColor = SystemColors.WindowText;
    gridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
    gridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
    gridViewCellStyle4.WrapMode = DataGridViewTriState.True;
    this.dgvState.RowHeadersDefaultCellStyle = gridViewCellStyle4;
    this.dgvState.RowHeadersVisible = false;
    this.dgvState.RowTemplate.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    this.dgvState.Size = new Size(0x144, 0x30);
    this.dgvState.TabIndex = 1;
    this.clmHeaders.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    gridViewCellStyle5.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
    this.clmHeaders.DefaultCellStyle = gridViewCellStyle5;
    this.clmHeaders.HeaderText = "";
    this.clmHeaders.Name = "clmHeaders";
    this.clmHeaders.ReadOnly = true;
    this.clmValues.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    gridViewCellStyle6.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
    this.clmValues.DefaultCellStyle = gridViewCellStyle6;
    this.clmValues.FillWeight = 20f;
    this.clmValues.HeaderText = "";
    this.clmValues.Name = "clmValues";
    this.clmValues.ReadOnly = true;
    this.pnlUnlink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.pnlUnlink.BackColor = SystemColors.Control;
    this.pnlUnlink.Controls.Add((Control) this.lblUnlink);
    this.pnlUnlink.Controls.Add((Control) this.btnUnlink);
    this.pnlUnlink.Location = new Point(0, 0xb6);
    this.pnlUnlink.Name = "panel3";
    this.pnlUnlink.Size = new Size(0x157, 0x44);
    this.pnlUnlink.TabIndex = 0x189;
    this.lblUnlink.Location = new Point(0x1a5, 0x3a);
    this.lblUnlink.Name = "label3";
    this.lblUnlink.Size = new Size(0xd5, 0x6d);
    this.lblUnlink.TabIndex = 0x1ce;
    this.lblUnlink.Text = "- remove current license settings";
    this.lblUnlink.TextAlign = ContentAlignment.MiddleLeft;
    this.btnUnlink.BackColor = SystemColors.Control;
    this.btnUnlink.FlatAppearance.BorderColor = Color.Black;
    this.btnUnlink.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
    this.btnUnlink.ForeColor = SystemColors.ControlText;
    this.btnUnlink.Location = new Point(0, 0);
    this.btnUnlink.Margin = new Padding(2);
    this.btnUnlink.Name = "tbtActivation041";
    this.btnUnlink.Size = new Size(0x157, 0x44);
    this.btnUnlink.TabIndex = 2;
    this.btnUnlink.Text = "XX - Unlink License File (resets activation)";
    this.btnUnlink.UseVisualStyleBackColor = false;
    this.btnUnlink.Click += new EventHandler(this.btnUnlink_Click);
    this.pnlActivateKey.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    this.pnlActivateKey.BackColor = SystemColors.Control;
    this.pnlActivateKey.Controls.Add((Control) this.pnlActivationKey);
    this.pnlActivateKey.Controls.Add((Control) this.btnActivateKey);
    this.pnlActivateKey.Controls.Add((Control) this.lblActivateKey);
    this.pnlActivateKey.Location = new Point(0, 0x34);
    this.pnlActivateKey.Name = "panel2";
    this.pnlActivateKey.Size = new Size(0x157, 0x80);
    this.pnlActivateKey.TabIndex = 0xaf;
    this.pnlActivationKey.BackColor = Color.White;
    this.pnlActivationKey.BorderStyle = BorderStyle.FixedSingle;
    this.pnlActivationKey.Controls.Add((Control) this.tbxActivationKey);
    this.pnlActivationKey.Location = new Point(0, 0x46);
    this.pnlActivationKey.Name = "panel1";
    this.pnlActivationKey.Size = new Size(0xab, 0x3a);
    this.pnlActivationKey.TabIndex = 0x3f;
    this.tbxActivationKey.BorderStyle = BorderStyle.None;
    this.tbxActivationKey.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    this.tbxActivationKey.ForeColor = SystemColors.ControlText;
    this.tbxActivationKey.Location = new Point(3, 3);
    this.tbxActivationKey.Name = "tbxActivationKey";
    this.tbxActivationKey.Size = new Size(0x7d, 0x24);
    this.tbxActivationKey.TabIndex = 4;
    this.tbxActivationKey.TextAlign = HorizontalAlignment.Center;
    this.btnActivateKey.BackColor = SystemColors.Control;
    this.btnActivateKey.FlatAppearance.BorderColor = Color.Black;
    this.btnActivateKey.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Bold, GraphicsUnit.Point, (byte) 238);
    this.btnActivateKey.ForeColor = SystemColors.ControlText;
    this.btnActivateKey.Location = new Point(0, 0);
    this.btnActivateKey.Margin = new Padding(2);
    this.btnActivateKey.Name = "tbtActivation02";
    this.btnActivateKey.Size = new Size(0x157, 0x44);
    this.btnActivateKey.TabIndex = 3;
    this.btnActivateKey.Text = "Enter Activation Key & Link License File";
    this.btnActivateKey.UseVisualStyleBackColor = false;
    this.btnActivateKey.Click += new EventHandler(this.btnActivateKey_Click);
    this.lblActivateKey.Location = new Point(0x1a5, 0x156);
    this.lblActivateKey.Name = "label5";
    this.lblActivateKey.Size = new Size(0x1a5, 0x107);
    this.lblActivateKey.TabIndex = 0x54;
    this.lblActivateKey.Text = "- licensed using Activation Key";
    this.lblActivateKey.TextAlign = ContentAlignment.MiddleLeft;
    this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    this.btnClose.BackColor = SystemColors.Control;
    this.btnClose.DialogResult = DialogResult.OK;
    this.btnClose.FlatAppearance.BorderColor = Color.Black;
    this.btnClose.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, (byte) 238);
    this.btnClose.ForeColor = SystemColors.ControlText;
    this.btnClose.Location = new Point(0x195, 0x0c);
    this.btnClose.Margin = new Padding(2);
    this.btnClose.Name = "btnClose";
    this.btnClose.Size = new Size(60, 0x41);
    this.btnClose.TabIndex = 0x11c;
    this.btnClose.Text = "OK";
    this.btnClose.UseVisualStyleBackColor = false;
    this.btnClose.Click += new EventHandler(this.btnClose_Click);
    this.pnlBottom.BackColor = Color.FromArgb(0, 0x83, 0x84);
    this.pnlBottom.Dock = DockStyle.Bottom;
    this.pnlBottom.Location = new Point(0, 0x1cc);
    this.pnlBottom.Margin = new Padding(2);
    this.pnlBottom.Name = "panel1";
    this.pnlBottom.Size = new Size(0x1d1, 0x16);
    this.pnlBottom.TabIndex = 0xaf;
    this.AutoScaleDimensions = new SizeF(7f, 8f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BackColor = SystemColors.Control;
    this.CancelButton = (IButtonControl) this.btnClose;
    this.ClientSize = new Size(0x1d1, 359);
    this.Controls.Add((Control) this.pnlBottom);
    this.Controls.Add((Control) this.btnClose);
    this.Controls.Add((Control) this.chbStartup);
    this.Controls.Add((Control) this.oContainer);
    this.DoubleBuffered = true;
    this.MinimumSize = new Size(466, 467);
    this.Name = "Settings";
    this.ShowIcon = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Easy SQL Source Control - Activation";
    this.Load += new EventHandler(this.SettingsForm_Load);
    this.oContainer.ResumeLayout(false);
    this.oContainer.PerformLayout();
    this.pnlDemo.ResumeLayout(false);
    this.pnlLinkLicense.ResumeLayout(false);
    ((ISupportInitialize) this.dgvState).EndInit();
    this.pnlUnlink.ResumeLayout(false);
    this.pnlActivateKey.ResumeLayout(false);
    this.pnlActivationKey.ResumeLayout(false);
    this.pnlActivationKey.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
