/*
 * A movable tip panel with a header that shows a message above a list of weighted rows; pressing
 * and dragging the header, its label or the panel body moves it, and the close button hides and
 * disposes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

internal sealed class DraggableTipPanel : UserControl {
  private Point dragStart;
  private Panel mainPanel;
  private Panel topPanel;
  private Button closeButton;
  private ToolTip toolTip;
  private IContainer components;
  private Label titleLabel;

  public DraggableTipPanel() {
    InitializeComponent();
    ResizeRedraw = true;
  }

  public void SetMessage(string message) {
    titleLabel.Text = message.Replace("\x23", "\x2b").Replace("\x1f", "\x2b");
    toolTip.SetToolTip(titleLabel, titleLabel.Text);
  }

  public void LayoutRows(IList<SummaryEntry> entries) {
    mainPanel.Controls.Clear();
    // Starts from the header height plus 4; e.g. three 40-pixel rows give 92+4+120=216, while
    // larger totals are capped at 244 and the auto-scrolling body scrolls.
    int totalHeight = topPanel.Height + 4;
    foreach (var entry in entries.OrderBy(a => a.GetWeight())) 
    {
      ValueIndicator indicator = new ValueIndicator(entry.GetWeight(), entry.GetName(), entry.GetDescription());
      indicator.Dock = DockStyle.Top;
      mainPanel.Controls.Add(indicator);
      totalHeight += indicator.Height;
    }
    Height = Math.Min(totalHeight, 244);
  }

  public void CloseControl() {
    Hide();
    Dispose();
  }

  private void InitializeComponent() {
    components = new Container();
    mainPanel = new Panel();
    topPanel = new Panel();
    closeButton = new Button();
    titleLabel = new Label();
    toolTip = new ToolTip(components);
    topPanel.SuspendLayout();
    SuspendLayout();
    mainPanel.AutoScroll = true;
    mainPanel.BackColor = SystemColors.Control;
    mainPanel.Dock = DockStyle.Bottom;
    mainPanel.Location = new Point(0, 92);
    mainPanel.Name = "mainPanel";
    mainPanel.Size = new Size(348, 348);
    mainPanel.TabIndex = 3;
    topPanel.BackColor = Color.LightGray;
    topPanel.Controls.Add(closeButton);
    topPanel.Controls.Add(titleLabel);
    topPanel.Dock = DockStyle.Top;
    topPanel.Location = new Point(0, 0);
    topPanel.Name = "topPanel";
    topPanel.Size = new Size(348, 92);
    topPanel.TabIndex = 4;
    topPanel.MouseDown += this.OnDragMouseDown;
    topPanel.MouseMove += this.OnDragMouseMove;
    closeButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
    closeButton.BackColor = Color.White;
    closeButton.FlatAppearance.BorderSize = 0;
    closeButton.FlatStyle = FlatStyle.Flat;
    closeButton.Image = Resources.GetBitmap04();
    closeButton.Location = new Point(331, 4);
    closeButton.Name = "closeButton";
    closeButton.Size = new Size(13, 13);
    closeButton.TabIndex = 0;
    closeButton.UseVisualStyleBackColor = false;
    closeButton.Click += this.OnCloseClick;
    titleLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
    titleLabel.AutoEllipsis = true;
    titleLabel.ForeColor = SystemColors.ControlText;
    titleLabel.Location = new Point(1, 3);
    titleLabel.Name = "titleLabel";
    titleLabel.Size = new Size(164, 31);
    titleLabel.TabIndex = 1;
    titleLabel.Text = "<title>";
    titleLabel.TextAlign = ContentAlignment.MiddleLeft;
    titleLabel.MouseDown += this.OnDragMouseDown;
    titleLabel.MouseMove += this.OnDragMouseMove;
    BackColor = Color.White;
    BorderStyle = BorderStyle.FixedSingle;
    Controls.Add(mainPanel);
    Controls.Add(topPanel);
    Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte) (0)));
    Name = "BlurryPopupWindow";
    Size = new Size(348, 348);
    MouseDown += this.OnDragMouseDown;
    MouseMove += this.OnDragMouseMove;
    topPanel.ResumeLayout(false);
    ResumeLayout(false);
  }

  private void OnDragMouseDown(object sender, MouseEventArgs e) {
    if (e.Button == MouseButtons.Left) {
      dragStart = e.Location;
    }
  }

  private void OnDragMouseMove(object sender, MouseEventArgs e) {
    if (e.Button == MouseButtons.Left) {
      // Moves by the cursor's travel since the press; the press point stays valid because event
      // coordinates move with the control.
      Left = e.X + Left - dragStart.X;
      Top = e.Y + Top - dragStart.Y;
    }
  }

  private void OnCloseClick(object sender, EventArgs e) {
    CloseControl();
  }
}
