#pragma warning disable CC0003, CC0011, CC0012, CC0028, CC0036, CC0001, CC0048, CC0090, CC0047, CC0027, CC0033, CC0014, CC0050, CC0049, CC0062, CC0074, CC0024, CC0067, CC0038, CC0013, CC0057, CC0016, CC0044, CC0009, CC0061

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Header control showing a title link and a short message.
/// </summary>
public class LinkNoticeControl : UserControl
{
  /// <summary>
  /// Set once in the constructor and only read when the title is clicked.
  /// </summary>
  private string link;
  private IContainer components;
  private Panel headerPanel;
  private LinkLabel titleLinkLabel;
  private Panel messagePanel;
  private Label messageLabel;

  /// <summary>
  /// Constructor
  /// </summary>
  /// <param name="title">Title of the control</param>
  /// <param name="link">Link opened when the title is clicked.</param>
  /// <param name="message">Short message text to be displayed.</param>
  public LinkNoticeControl(string title, string link, string message)
  {
    // Required for Windows.Forms Class Composition Designer support
    this.InitializeComponent();
    // Store the main link for later use
    this.link = link;
    // Add the title
    this.titleLinkLabel.Text = title;
    // Resize the title container to ensure that the overall title is properly shown in multiple lines
    this.headerPanel.Height = this.titleLinkLabel.Height + 44;
    // Add the message
    this.messageLabel.Text = message;
    // Set the maximum size of the label
    this.messageLabel.MaximumSize = new Size(this.Width - this.messageLabel.Left - 16, 0);
    // Resize the whole control to make sure that the message content fits as well
    this.Height = headerPanel.Height + this.messageLabel.Height;

    return;
  }

  /// <summary>
  /// Handle the LinkClicked event of the main link label
  /// </summary>
  /// <param name="sender">Sender of the link label event - i.e. the main title link label</param>
  /// <param name="e">Event properties such as the text of the label, the type of the event etc.</param>
  private void OnTitleLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
  {
    // Open the link with the shell
    Process.Start(this.link);
    // Process.Start hands the stored string to the shell, so a null or empty link throws here
    // instead of opening anything.
    return;
  }

  /// <summary>
  /// Handle the behavior of the header when the user drags the header to move the parent form
  /// </summary>
  /// <param name="sender">Header area</param>
  /// <param name="e">Event properties such as mouse location etc.</param>
  private void OnHeaderMouseDown(object sender, MouseEventArgs e)
  {
    // Only the left button starts a drag; other buttons are ignored. This handler is shared by
    // both panels and the message label, so a press anywhere on them moves the form.
    if (e.Button == MouseButtons.Left)
    {
      // Release the mouse capture taken by this header or message UI
      NativeMethods.ReleaseCapture();
      // Tell the parent form that its caption was pressed so that it moves with the mouse
      NativeMethods.SendMessage(this.ParentForm.Handle, 0xA1, 2, 0);
    }
    // ParentForm is null when the control is not hosted on a form, so a left press then throws
    // when reading Handle.
    return;
  }

  /// <see cref="M:System.Windows.Forms.ContainerControl.Dispose(System.Boolean)" />
  protected override void Dispose(bool disposing)
  {
    // components is never assigned in the shown code, so this branch runs only if a designer
    // container is added later.
    if (disposing && this.components != null) { this.components.Dispose(); }
    base.Dispose(disposing);
  }

  /// <summary>
  /// This method is used by the Windows.Forms Class Composition Designer to initialize and instantiate the UI elements
  /// </summary>
  private void InitializeComponent()
  {
    this.headerPanel = new Panel();
    this.titleLinkLabel = new LinkLabel();
    this.messagePanel = new Panel();
    this.messageLabel = new Label();
    this.headerPanel.SuspendLayout();
    this.messagePanel.SuspendLayout();
    this.SuspendLayout();

    // 
    // panel1
    // 
    this.headerPanel.BackColor = SystemColors.Control;
    this.headerPanel.Controls.Add(this.titleLinkLabel);
    this.headerPanel.Dock = DockStyle.Top;
    this.headerPanel.Location = new Point(0, 0);
    this.headerPanel.Name = "panel1";
    this.headerPanel.Size = new Size(465, 262);
    this.headerPanel.TabIndex = 0;
    this.headerPanel.MouseDown += new MouseEventHandler(this.OnHeaderMouseDown);
    // 
    // linkLabel1
    // 
    this.titleLinkLabel.ActiveLinkColor = Color.FromArgb(0, 102, 103);
    this.titleLinkLabel.AutoSize = true;
    this.titleLinkLabel.BackColor = SystemColors.Control;
    this.titleLinkLabel.DisabledLinkColor = Color.FromArgb(0, 102, 103);
    this.titleLinkLabel.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
    this.titleLinkLabel.LinkColor = Color.FromArgb(0, 102, 103);
    this.titleLinkLabel.Location = new Point(36, 36);
    this.titleLinkLabel.Name = "linkLabel1";
    this.titleLinkLabel.Size = new Size(126, 16);
    this.titleLinkLabel.TabIndex = 1;
    this.titleLinkLabel.TabStop = true;
    this.titleLinkLabel.Text = "{Title}";
    this.titleLinkLabel.VisitedLinkColor = Color.FromArgb(0, 102, 103);
    this.titleLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnTitleLinkClicked);
    // 
    // panel2
    // 
    this.messagePanel.BackColor = SystemColors.Control;
    this.messagePanel.Controls.Add(this.messageLabel);
    this.messagePanel.Dock = DockStyle.Bottom;
    this.messagePanel.Location = new Point(0, 262);
    this.messagePanel.Name = "panel2";
    this.messagePanel.Size = new Size(465, 172);
    this.messagePanel.TabIndex = 1;
    this.messagePanel.MouseDown += new MouseEventHandler(this.OnHeaderMouseDown);
    // 
    // label1
    // 
    this.messageLabel.AutoSize = true;
    this.messageLabel.BackColor = SystemColors.Control;
    this.messageLabel.Location = new Point(52, 0);
    this.messageLabel.Name = "label1";
    this.messageLabel.Size = new Size(161, 21);
    this.messageLabel.TabIndex = 0;
    this.messageLabel.Text = "{Description goes here}";
    this.messageLabel.MouseDown += new MouseEventHandler(this.OnHeaderMouseDown);

    // 
    // UserControl1
    // 
    this.AutoScaleDimensions = new SizeF(8F, 15F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BackColor = SystemColors.Control;
    this.Controls.Add(this.messagePanel);
    this.Controls.Add(this.headerPanel);
    this.Name = "UserControl1";

    this.Size = new Size(465, 140);

    this.headerPanel.ResumeLayout(false);
    this.headerPanel.PerformLayout();
    this.messagePanel.ResumeLayout(false);
    this.messagePanel.PerformLayout();
    this.ResumeLayout(false);

    return;
  }
}
