/*
 * Builds a topmost "what's new" dialog that lists entries as LinkNoticeControl rows stacked in a
 * scrolling panel. The static constructor fills a shared list once, and that list supplies each
 * row's title, body and hint. The instance constructor runs InitializeComponent first, then sizes
 * the form to its fixed parts plus every added row. Closing through the button may store the
 * assembly version in GeneralSettings and save it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using SSMSToolsPackFeatures.General;

public class WhatsNewForm : Form
{
    /// <summary>
    /// Shared by all instances and filled only by the static constructor, which adds a single
    /// entry.
    /// </summary>
    static List<RowData> WHATS_NEW_ENTRIES = null;

    private System.ComponentModel.IContainer components = null;
    private Panel pnl_main;
    private Panel pnl_bottom;
    private Label lbl_title;
    private Panel pnl_white;
    private Panel pnl_buttons;
    private Button cmdClose;
    private CheckBox chk_dontshow;

    static WhatsNewForm()
    {
        WHATS_NEW_ENTRIES = new List<RowData>();
        var entry = new RowData()
        {
            Title = StringTable.fh(34780),
            Body = StringTable.fh(34806),
            Hint = StringTable.fh(34591)
        };
        WHATS_NEW_ENTRIES.Add(entry);
    }

    public WhatsNewForm()
    {
        InitializeComponent();

        // Starts from the fixed parts only, and AddEntry then adds each row's height.
        // InitializeComponent must have run first, since it creates these controls.
        this.Height = lbl_title.Height + pnl_buttons.Height + pnl_bottom.Height;

        foreach (var entry in WHATS_NEW_ENTRIES)
        {
            AddEntry(entry.Title, entry.Body, entry.Hint);
        }

        this.Height += IntConstants.fl(33);
    }

    private void AddEntry(string title, string issue, string image)
    {
        LinkNoticeControl entry = new LinkNoticeControl(title, issue, image);
        // Each new row goes just below the last LinkNoticeControl already in the panel, so rows
        // appear in list order. The first row goes at the origin.
        var lastEntry = pnl_white.Controls.OfType<LinkNoticeControl>().LastOrDefault();

        if (lastEntry == null)
        {
            entry.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
        }
        else
        {
            entry.Location = new Point(IntConstants.fl(0), lastEntry.Bottom);
        }

        pnl_white.Controls.Add(entry);
        this.Height += entry.Height;

    }

    private void frmWhatsNew_MouseDown(object sender, MouseEventArgs e)
    {
        // Capture is released and a message is sent to the form's window only when the pressed
        // button equals this constant.
        if ((int)e.Button == IntConstants.fl(186))
        {
            Util.ReleaseCapture();
            Util.SendMessage(Handle, IntConstants.fl(117), IntConstants.fl(4), IntConstants.fl(0));
        }
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        // Settings are written only while the check box is unchecked, and the form closes either
        // way.
        if (chk_dontshow.Checked == false)
        {
            GeneralSettings.Settings.WhatsNewLastShownVersion = GetType().Assembly.GetName().Version.ToString();
            GeneralSettings.Settings.Save();
        }

        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.pnl_main = new Panel();
        this.pnl_white = new Panel();
        this.lbl_title = new Label();
        this.pnl_bottom = new Panel();
        this.pnl_buttons = new Panel();
        this.cmdClose = new Button();
        this.chk_dontshow = new CheckBox();
        this.pnl_main.SuspendLayout();
        this.pnl_buttons.SuspendLayout();
        this.SuspendLayout();

        this.pnl_main.BorderStyle = (BorderStyle)IntConstants.fl(1);
        this.pnl_main.Controls.Add(this.pnl_buttons);
        this.pnl_main.Controls.Add(this.pnl_white);
        this.pnl_main.Controls.Add(this.lbl_title);
        this.pnl_main.Controls.Add(this.pnl_bottom);
        this.pnl_main.Dock = (DockStyle)IntConstants.fl(17);
        this.pnl_main.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
        this.pnl_main.Name = StringTable.fh(33947);
        this.pnl_main.Size = new Size(IntConstants.fl(58), IntConstants.fl(478));
        this.pnl_main.TabIndex = IntConstants.fl(266);

        this.pnl_white.AutoScroll = IntConstants.fl(1) != 0;
        this.pnl_white.Dock = (DockStyle)IntConstants.fl(17);
        this.pnl_white.Location = new Point(IntConstants.fl(0), IntConstants.fl(47));
        this.pnl_white.Name = StringTable.fh(33948);
        this.pnl_white.Size = new Size(IntConstants.fl(465), IntConstants.fl(215));
        this.pnl_white.TabIndex = IntConstants.fl(111);
        this.pnl_white.MouseDown += new MouseEventHandler(this.frmWhatsNew_MouseDown);

        this.lbl_title.BackColor = Color.FromArgb(IntConstants.fl(0), IntConstants.fl(102), IntConstants.fl(103));
        this.lbl_title.Dock = (DockStyle)IntConstants.fl(1);
        this.lbl_title.Font = new Font(StringTable.fh(33957), IntConstants.fn(17), (FontStyle)IntConstants.fl(0), (GraphicsUnit)IntConstants.fl(18), (byte)IntConstants.fl(50));
        this.lbl_title.ForeColor = Color.White;
        this.lbl_title.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
        this.lbl_title.Margin = new Padding(IntConstants.fl(0));
        this.lbl_title.Name = StringTable.fh(33976);
        this.lbl_title.Size = new Size(IntConstants.fl(465), IntConstants.fl(47));
        this.lbl_title.TabIndex = IntConstants.fl(105);
        this.lbl_title.Text = StringTable.fh(33991);
        this.lbl_title.TextAlign = (ContentAlignment)IntConstants.fl(32);
        this.lbl_title.MouseDown += new MouseEventHandler(this.frmWhatsNew_MouseDown);

        this.pnl_bottom.BackColor = Color.FromArgb(IntConstants.fl(0), IntConstants.fl(102), IntConstants.fl(103));
        this.pnl_bottom.Dock = (DockStyle)IntConstants.fl(4);
        this.pnl_bottom.Location = new Point(IntConstants.fl(0), IntConstants.fl(135));
        this.pnl_bottom.Margin = new Padding(IntConstants.fl(4));
        this.pnl_bottom.Name = StringTable.fh(34013);
        this.pnl_bottom.Size = new Size(IntConstants.fl(465), IntConstants.fl(17));
        this.pnl_bottom.TabIndex = IntConstants.fl(266);
        this.pnl_bottom.MouseDown += new MouseEventHandler(this.frmWhatsNew_MouseDown);

        this.pnl_buttons.Controls.Add(this.cmdClose);
        this.pnl_buttons.Controls.Add(this.chk_dontshow);
        this.pnl_buttons.Dock = (DockStyle)IntConstants.fl(4);
        this.pnl_buttons.Location = new Point(IntConstants.fl(0), IntConstants.fl(304));
        this.pnl_buttons.Name = StringTable.fh(34022);
        this.pnl_buttons.Size = new Size(IntConstants.fl(465), IntConstants.fl(238));
        this.pnl_buttons.TabIndex = IntConstants.fl(115);

        this.cmdClose.Anchor = (AnchorStyles)IntConstants.fl(25);
        this.cmdClose.DialogResult = (DialogResult)IntConstants.fl(4);
        this.cmdClose.Location = new Point(IntConstants.fl(428), IntConstants.fl(23));
        this.cmdClose.Name = StringTable.fh(34031);
        this.cmdClose.Size = new Size(IntConstants.fl(81), IntConstants.fl(51));
        this.cmdClose.TabIndex = IntConstants.fl(0);
        this.cmdClose.Text = StringTable.fh(34033);
        this.cmdClose.UseVisualStyleBackColor = IntConstants.fl(1) != 0;
        this.cmdClose.Click += new EventHandler(this.cmdClose_Click);

        this.chk_dontshow.Anchor = (AnchorStyles)IntConstants.fl(33);
        this.chk_dontshow.Location = new Point(IntConstants.fl(40), IntConstants.fl(23));
        this.chk_dontshow.Name = StringTable.fh(33793);
        this.chk_dontshow.Size = new Size(IntConstants.fl(29), IntConstants.fl(51));
        this.chk_dontshow.TabIndex = IntConstants.fl(17);
        this.chk_dontshow.Text = StringTable.fh(33810);
        this.chk_dontshow.UseVisualStyleBackColor = IntConstants.fl(1) != 0;

        this.AutoScaleDimensions = new SizeF(IntConstants.fn(2), IntConstants.fn(3));
        this.AutoScaleMode = (AutoScaleMode)IntConstants.fl(1);
        this.ClientSize = new Size(IntConstants.fl(58), IntConstants.fl(478));
        this.Controls.Add(this.pnl_main);
        this.DoubleBuffered = IntConstants.fl(1) != 0;
        this.FormBorderStyle = (FormBorderStyle)IntConstants.fl(0);
        this.MaximizeBox = IntConstants.fl(0) != 0;
        this.MinimizeBox = IntConstants.fl(0) != 0;
        this.Name = StringTable.fh(33871);
        this.ShowIcon = IntConstants.fl(0) != 0;
        this.ShowInTaskbar = IntConstants.fl(0) != 0;
        this.StartPosition = (FormStartPosition)IntConstants.fl(0);
        this.Text = StringTable.fh(33871);
        this.TopMost = IntConstants.fl(1) != 0;
        this.pnl_main.ResumeLayout(IntConstants.fl(0) != 0);
        this.pnl_buttons.ResumeLayout(IntConstants.fl(0) != 0);
        this.ResumeLayout(IntConstants.fl(0) != 0);
    }

    private class RowData
    {
        public string Title;
        public string Body;
        public string Hint;

        /// <summary>
        /// Fields start as empty strings rather than null.
        /// </summary>
        public RowData()
        {
            this.Title = "";
            this.Body = "";
            this.Hint = "";
        }
    }
}
