/*
 * Shows a borderless, centered status window whose bottom label carries the given title, and runs
 * a task from the window's Shown event. The stored handler gets the title and flag once, on the UI
 * thread, and the window closes itself when the handler returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class StatusForm : Form
{
    public StatusForm(TaskHandler taskHandler, string title, bool taskArg)
    {
        this.title = title;
        this.taskHandler = taskHandler;
        this.taskArg = taskArg;
        this.InitializeComponent();
        this.lblOperation.Text = this.title;
    }

    private void OnFormShown(object sender, EventArgs e)
    {
        // Lets the window paint its labels before the handler blocks the UI thread.
        Application.DoEvents();
        this.taskHandler(this.title, this.taskArg);
        // Reached only if the handler returns normally; an exception skips the close.
        base.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.panel = new Panel();
        this.pnlBottom = new Panel();
        this.lblProbeDescription = new Label();
        this.lblHeading = new Label();
        this.lblOperation = new Label();
        this.panel.SuspendLayout();
        base.SuspendLayout();
        this.panel.BorderStyle = BorderStyle.FixedSingle;
        this.panel.Controls.Add(this.lblProbeDescription);
        this.panel.Controls.Add(this.lblOperation);
        this.panel.Controls.Add(this.lblHeading);
        this.panel.Controls.Add(this.pnlBottom);
        this.panel.Dock = DockStyle.Fill;
        this.panel.Location = new Point(0, 0);
        this.panel.Name = "panel1";
        this.panel.Size = new Size(0x11f, 0x5d);
        this.panel.TabIndex = 12;
        this.pnlBottom.BackColor = Color.FromArgb(0, 0x83, 0x84);
        this.pnlBottom.Dock = DockStyle.Bottom;
        this.pnlBottom.Location = new Point(0, 0x63);
        this.pnlBottom.Margin = new System.Windows.Forms.Padding(4);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new Size(0x229, 0x16);
        this.pnlBottom.TabIndex = 0x2a;
        this.lblProbeDescription.Dock = DockStyle.Fill;
        this.lblProbeDescription.Font = new Font("Microsoft Sans Serif", 21.75f, FontStyle.Bold, GraphicsUnit.Point, 0xcc);
        this.lblProbeDescription.Location = new Point(0, 0x13f);
        this.lblProbeDescription.Name = "lblProbeDescription";
        this.lblProbeDescription.Size = new Size(0x229, 0x9e);
        this.lblProbeDescription.TabIndex = 0x93;
        this.lblProbeDescription.Text = "Информация";
        this.lblProbeDescription.TextAlign = ContentAlignment.MiddleCenter;
        this.lblHeading.BackColor = Color.FromArgb(0, 0x83, 0x84);
        this.lblHeading.Dock = DockStyle.Top;
        this.lblHeading.Font = new Font("Microsoft Sans Serif", 13f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
        this.lblHeading.ForeColor = Color.White;
        this.lblHeading.Location = new Point(0, 0);
        this.lblHeading.Name = "lblHeading";
        this.lblHeading.Size = new Size(0x229, 0x13f);
        this.lblHeading.TabIndex = 0x95;
        this.lblHeading.Text = "Идет обработка";
        this.lblHeading.TextAlign = ContentAlignment.MiddleCenter;
        this.lblOperation.AutoEllipsis = true;
        this.lblOperation.BackColor = SystemColors.Control;
        this.lblOperation.Dock = DockStyle.Bottom;
        this.lblOperation.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
        this.lblOperation.ForeColor = SystemColors.ControlText;
        this.lblOperation.Location = new Point(0, 0x178);
        this.lblOperation.Name = "lblOperation";
        this.lblOperation.Size = new Size(0x229, 0xbf);
        this.lblOperation.TabIndex = 0x92;
        this.lblOperation.TextAlign = ContentAlignment.BottomCenter;
        base.AutoScaleDimensions = new SizeF(7f, 8f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(0x11f, 0x5d);
        base.Controls.Add(this.panel);
        base.FormBorderStyle = FormBorderStyle.None;
        this.Name = "StartingForm";
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Информация";
        this.Shown += new EventHandler(this.OnFormShown);
        this.panel.ResumeLayout(false);
        base.ResumeLayout(false);
    }

    private TaskHandler taskHandler;
    private string title;
    private bool taskArg;
    private IContainer components;
    private Panel panel;
    private Panel pnlBottom;
    private Label lblProbeDescription;
    private Label lblHeading;
    private Label lblOperation;
}
