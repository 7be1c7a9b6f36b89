/*
 * Shows a borderless, centred message window and, once it is shown, runs the export delegate
 * synchronously on the UI thread, then closes itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PleaseWaitForm : Form
{
  private ExportWorker worker;
  private string message;
  private bool closeWhenDone;

  private IContainer components;
  private Panel mainPanel;
  private Panel bottomPanel;
  private Label titleLabel;
  private Label headerLabel;
  private Label messageLabel;

  public PleaseWaitForm(ExportWorker worker, string message, bool closeWhenDone)
  {
    this.message = message;
    // This must run before messageLabel.Text is set below, because messageLabel is created here.
    this.InitializeComponent();
    this.worker = worker;
    this.messageLabel.Text = this.message;
    this.closeWhenDone = closeWhenDone;
  }

  private void PleaseWaitForm_Shown(object sender, EventArgs e)
  {
    // Lets the form paint before the worker blocks the UI thread.
    Application.DoEvents();
    // closeWhenDone is only passed on to the worker; the form closes anyway once the worker
    // returns.
    this.worker(this.message, this.closeWhenDone);
    Application.DoEvents();
    this.Close();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.mainPanel = new Panel();
    this.bottomPanel = new Panel();
    this.titleLabel = new Label();
    this.headerLabel = new Label();
    this.messageLabel = new Label();
    this.mainPanel.SuspendLayout();
    this.SuspendLayout();
    this.mainPanel.BorderStyle = BorderStyle.FixedSingle;
    this.mainPanel.Controls.Add((Control) this.titleLabel);
    this.mainPanel.Controls.Add((Control) this.messageLabel);
    this.mainPanel.Controls.Add((Control) this.headerLabel);
    this.mainPanel.Controls.Add((Control) this.bottomPanel);
    this.mainPanel.Dock = DockStyle.Fill;
    this.mainPanel.Location = new Point(0, 0);
    this.mainPanel.Name = ResourceStringLoader.GetString(66945);
    this.mainPanel.Size = new Size(288, 91);
    this.mainPanel.TabIndex = 41;
    this.bottomPanel.BackColor = Color.FromArgb(0, 127, 128);
    this.bottomPanel.Dock = DockStyle.Bottom;
    this.bottomPanel.Location = new Point(0, 97);
    this.bottomPanel.Margin = new Padding(4);
    this.bottomPanel.Name = ResourceStringLoader.GetString(66978);
    this.bottomPanel.Size = new Size(556, 25);
    this.bottomPanel.TabIndex = 41;
    this.titleLabel.Dock = DockStyle.Fill;
    this.titleLabel.Font = new Font(ResourceStringLoader.GetString(66958), 22f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
    this.titleLabel.Location = new Point(0, 230);
    this.titleLabel.Name = ResourceStringLoader.GetString(66981);
    this.titleLabel.Size = new Size(556, 153);
    this.titleLabel.TabIndex = 0;
    this.titleLabel.Text = ResourceStringLoader.GetString(67052);
    this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
    this.headerLabel.BackColor = Color.FromArgb(0, 127, 128);
    this.headerLabel.Dock = DockStyle.Top;
    this.headerLabel.Font = new Font(ResourceStringLoader.GetString(66958), 13f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.headerLabel.ForeColor = Color.White;
    this.headerLabel.Location = new Point(0, 0);
    this.headerLabel.Name = ResourceStringLoader.GetString(66638);
    this.headerLabel.Size = new Size(556, 230);
    this.headerLabel.TabIndex = 144;
    this.headerLabel.Text = ResourceStringLoader.GetString(66868);
    this.headerLabel.TextAlign = ContentAlignment.MiddleCenter;
    this.messageLabel.AutoEllipsis = true;
    this.messageLabel.BackColor = SystemColors.Control;
    this.messageLabel.Dock = DockStyle.Bottom;
    this.messageLabel.Font = new Font(ResourceStringLoader.GetString(66958), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.messageLabel.ForeColor = SystemColors.ControlText;
    this.messageLabel.Location = new Point(0, 374);
    this.messageLabel.Name = ResourceStringLoader.GetString(67069);
    this.messageLabel.Size = new Size(556, 18);
    this.messageLabel.TabIndex = 147;
    this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(288, 91);
    this.Controls.Add((Control) this.mainPanel);
    this.FormBorderStyle = FormBorderStyle.None;
    this.Name = ResourceStringLoader.GetString(66835);
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = ResourceStringLoader.GetString(66987);
    this.Shown += new EventHandler(this.PleaseWaitForm_Shown);
    this.mainPanel.ResumeLayout(false);
    this.ResumeLayout(false);
  }
}
