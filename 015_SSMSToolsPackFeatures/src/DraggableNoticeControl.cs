/*
 * Shows a movable notice with a gray header (message label and close button) above a scrolling
 * list of indicator cards. SetMessage fills the header text and tooltip, ShowItems rebuilds the
 * cards and resizes the control, and left-dragging the header, label or control body moves it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class DraggableNoticeControl : UserControl
{
    private Point _location;
    private Panel content;
    private Panel suggestionHead;
    private Button close;
    private ToolTip tt;
    private IContainer components;
    private Label description;

    public DraggableNoticeControl()
    {
        InitializeComponent();
        ResizeRedraw = true;
    }

    public void SetMessage(string text)
    {
        // Underscores and carets become spaces; a null text throws here.
        description.Text = text.Replace('_', ' ').Replace('^', ' ');
        tt.SetToolTip(description, description.Text);
    }

    public void ShowItems(IList<ReportItem> items)
    {
        content.Controls.Clear();

        var height = suggestionHead.Height + 4;

        foreach (var item in items.OrderBy(_ => _.GetAmount()))
        {
            var card = new StatusIndicator(item.GetAmount(), item.GetName(), item.GetLabel())
                           {
                               Dock = DockStyle.Top
                           };

            content.Controls.Add(card);
            height += card.Height;
        }

        // Height is capped at 250 pixels, and the AutoScroll panel scrolls any overflow; for
        // example, 96 plus three 100-pixel cards gives 396, clamped to 250.
        Height = Math.Min(height, 250);
    }

    public void CloseControl()
    {
        Hide();
        // Disposal makes the control unusable once closed.
        Dispose();
    }

    private void InitializeComponent()
    {
        components = new Container();

        content = new Panel();
        suggestionHead = new Panel();
        close = new Button();
        description = new Label();
        tt = new ToolTip(components);
        suggestionHead.SuspendLayout();
        SuspendLayout();

        content.AutoScroll = true;
        content.BackColor = SystemColors.Control;
        content.Dock = DockStyle.Fill;
        content.Location = new Point(0, 92);
        content.Name = "content";
        content.Size = new Size(348, 349);
        content.TabIndex = 8;

        suggestionHead.BackColor = Color.LightGray;
        suggestionHead.Controls.Add(close);
        suggestionHead.Controls.Add(description);
        suggestionHead.Dock = DockStyle.Top;
        suggestionHead.Location = new Point(0, 0);
        suggestionHead.Name = "suggestionHead";
        suggestionHead.Size = new Size(348, 92);
        suggestionHead.TabIndex = 4;
        suggestionHead.MouseDown += HeaderMouseDown;
        suggestionHead.MouseMove += HeaderMouseMove;

        description.AutoEllipsis = true;
        description.ForeColor = SystemColors.ControlText;
        description.Location = new Point(1, 8);
        description.Name = "description";
        description.Size = new Size(164, 31);
        description.TabIndex = 1;
        description.Text = "error";
        description.TextAlign = ContentAlignment.MiddleLeft;
        description.MouseDown += HeaderMouseDown;
        description.MouseMove += HeaderMouseMove;

        close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        close.BackColor = Color.White;
        close.FlatAppearance.BorderSize = 0;
        close.FlatStyle = FlatStyle.Flat;
        close.Image = SSMSToolsPackFeatures.Properties.Resources.LoadBitmap4();
        close.Location = new Point(suggestionHead.Width - 27 - 4, 4);
        close.Name = "close";
        close.Size = new Size(27, 27);
        close.TabIndex = 0;
        close.UseVisualStyleBackColor = false;
        close.Click += (object o, EventArgs e) => CloseControl();
        description.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

        MouseDown += HeaderMouseDown;
        MouseMove += HeaderMouseMove;

        Name = "UtilityQueryPopup";
        Size = new Size(348, 348);
        BackColor = Color.White;
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(content);
        Controls.Add(suggestionHead);
        Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        suggestionHead.ResumeLayout(false);
        ResumeLayout(false);

    }

    private void HeaderMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            _location = e.Location;
        }
    }

    private void HeaderMouseMove(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // The grab point was recorded in the sender's own coordinates, so adding the cursor's
            // offset from it keeps that point under the cursor.
            Left = (e.X + Left) - _location.X;
            Top = (e.Y + Top) - _location.Y;
        }
    }
}
