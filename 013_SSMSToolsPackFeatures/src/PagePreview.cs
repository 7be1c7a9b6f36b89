/*
 * A WinForms user control that shows a preview picture, a placeholder label for when there is no
 * image, a badge panel and a docked footer panel. Single clicks on the control, the picture box or
 * the label raise the OnUserThemeSelectionChanged handlers, and double clicks raise the
 * OnVersionChanged handlers. Callers subscribe through Add/Remove pairs that update those delegate
 * fields with a lock-free compare-exchange loop. InitializeComponent builds and lays out the
 * children from ArrayDataAccess and StringTable lookups.
 */
#pragma warning disable 1591

using System;
using System.Threading;

internal sealed class PagePreview : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Invocation list for single clicks on any of the three click surfaces; it is null while
    /// nobody is subscribed.
    /// </summary>
    private System.EventHandler OnUserThemeSelectionChanged;

    /// <summary>
    /// Invocation list for double clicks; AddItemActivated and RemoveItemActivated maintain it.
    /// </summary>
    private System.EventHandler OnVersionChanged;

    /// <summary>
    /// Holds the constructor argument; only GetPageIndex reads it back.
    /// </summary>
    private int mm_version;

    /// <summary>
    /// Written by SetTitle and read by GetTitle; this control never draws it.
    /// </summary>
    private string mm_theme;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label lblNoPicture;

    private System.Windows.Forms.Panel pnVsBadge;

    private System.Windows.Forms.PictureBox pbxPreview;

    private System.Windows.Forms.Panel pnVsAll;

    public PagePreview(int version)
    {
        // Creates the child controls first, because SetImage and the header and footer methods
        // dereference them.
        this.InitializeComponent();
        this.SetPageIndex(version);
    }

    public void AddSelectionChanged(System.EventHandler changed)
    {
        System.EventHandler current = this.OnUserThemeSelectionChanged;
        System.EventHandler previous;
        do
        {
            previous = current;
            System.EventHandler combined = (System.EventHandler)Delegate.Combine(previous, changed);
            // Publishes the combined list only if the field still holds the list read earlier;
            // otherwise the loop retries with the newer value, so concurrent subscriptions are not
            // lost.
            current = Interlocked.CompareExchange(ref this.OnUserThemeSelectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveSelectionChanged(System.EventHandler changed)
    {
        System.EventHandler current = this.OnUserThemeSelectionChanged;
        System.EventHandler previous;
        do
        {
            previous = current;
            // If the handler is not present, Remove returns the same list and the loop ends after
            // one pass; removing the last handler leaves null.
            System.EventHandler remaining = (System.EventHandler)Delegate.Remove(previous, changed);
            current = Interlocked.CompareExchange(ref this.OnUserThemeSelectionChanged, remaining, previous);
        }
        while (current != previous);
    }

    public void AddItemActivated(System.EventHandler changed)
    {
        System.EventHandler current = this.OnVersionChanged;
        System.EventHandler previous;
        do
        {
            previous = current;
            System.EventHandler combined = (System.EventHandler)Delegate.Combine(previous, changed);
            current = Interlocked.CompareExchange(ref this.OnVersionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveItemActivated(System.EventHandler changed)
    {
        System.EventHandler current = this.OnVersionChanged;
        System.EventHandler previous;
        do
        {
            previous = current;
            System.EventHandler remaining = (System.EventHandler)Delegate.Remove(previous, changed);
            current = Interlocked.CompareExchange(ref this.OnVersionChanged, remaining, previous);
        }
        while (current != previous);
    }

    public int GetPageIndex()
    {
        return this.mm_version;
    }

    private void SetPageIndex(int value)
    {
        this.mm_version = value;
    }

    public void SetImage(System.Drawing.Bitmap image)
    {
        // A null image only changes the label's visibility; any earlier BackgroundImage stays in
        // place.
        if (image == null)
        {
            this.lblNoPicture.Visible = ArrayDataAccess.GetIntElement(1) != 0;
            return;
        }
        // The bitmap goes into BackgroundImage rather than Image, so this layout value controls
        // how it is scaled.
        this.pbxPreview.BackgroundImageLayout = (System.Windows.Forms.ImageLayout)ArrayDataAccess.GetIntElement(8);
        this.pbxPreview.BackgroundImage = image;
    }

    public bool GetHeaderVisible()
    {
        return this.pnVsBadge.Visible;
    }

    public void SetHeaderVisible(bool show)
    {
        this.pnVsBadge.Visible = show;
    }

    public string GetTitle()
    {
        return this.mm_theme;
    }

    public void SetTitle(string value)
    {
        this.mm_theme = value;
    }

    public void HideFooter()
    {
        // Visibility comes from comparing an ArrayDataAccess entry with zero rather than from a
        // literal; ShowFooter does the same with another entry.
        this.pnVsAll.Visible = ArrayDataAccess.GetIntElement(0) != 0;
    }

    public void ShowFooter()
    {
        this.pnVsAll.Visible = ArrayDataAccess.GetIntElement(1) != 0;
    }

    public bool IsFooterVisible()
    {
        return this.pnVsAll.Visible;
    }

    private void pbxPreview_Click(object sender, EventArgs e)
    {
        // The null check avoids invoking an empty event, which would throw.
        if (this.OnUserThemeSelectionChanged != null)
        {
            this.OnUserThemeSelectionChanged(this, e);
        }
    }

    private void PagePreview_Click(object sender, EventArgs e)
    {
        if (this.OnUserThemeSelectionChanged != null)
        {
            this.OnUserThemeSelectionChanged(this, e);
        }
    }

    private void lblNoPicture_Click(object sender, EventArgs e)
    {
        if (this.OnUserThemeSelectionChanged != null)
        {
            this.OnUserThemeSelectionChanged(this, e);
        }
    }

    private void lblNoPicture_DoubleClick(object sender, EventArgs e)
    {
        // Double clicks go to the separate OnVersionChanged list, not to the selection handlers.
        if (this.OnVersionChanged != null)
        {
            this.OnVersionChanged(this, e);
        }
    }

    private void PagePreview_DoubleClick(object sender, EventArgs e)
    {
        if (this.OnVersionChanged != null)
        {
            this.OnVersionChanged(this, e);
        }
    }

    private void pbxPreview_DoubleClick(object sender, EventArgs e)
    {
        if (this.OnVersionChanged != null)
        {
            this.OnVersionChanged(this, e);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            // Only the designer container is disposed here; the base call disposes the controls in
            // Controls.
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// SuspendLayout and BeginInit defer layout until every property is set. Controls added earlier
    /// sit in front, so lblNoPicture covers pbxPreview.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblNoPicture = new System.Windows.Forms.Label();
        this.pnVsBadge = new System.Windows.Forms.Panel();
        this.pbxPreview = new System.Windows.Forms.PictureBox();
        this.pnVsAll = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)this.pbxPreview).BeginInit();
        this.SuspendLayout();
        // 
        // lblNoPicture
        // 
        this.lblNoPicture.BackColor = System.Drawing.Color.White;
        this.lblNoPicture.Font = new System.Drawing.Font(StringTable.GetString(7815), ArrayDataAccess.GetFloatElement(9), (System.Drawing.FontStyle)ArrayDataAccess.GetIntElement(1), (System.Drawing.GraphicsUnit)ArrayDataAccess.GetIntElement(8), (byte)ArrayDataAccess.GetIntElement(60));
        this.lblNoPicture.ForeColor = System.Drawing.Color.DarkRed;
        this.lblNoPicture.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(52), ArrayDataAccess.GetIntElement(52));
        this.lblNoPicture.Name = StringTable.GetString(7826);
        this.lblNoPicture.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(105), ArrayDataAccess.GetIntElement(105));
        this.lblNoPicture.TabIndex = ArrayDataAccess.GetIntElement(44);
        this.lblNoPicture.Text = StringTable.GetString(7854);
        this.lblNoPicture.TextAlign = (System.Drawing.ContentAlignment)ArrayDataAccess.GetIntElement(43);
        this.lblNoPicture.Visible = ArrayDataAccess.GetIntElement(0) != 0;
        this.lblNoPicture.Click += new System.EventHandler(this.lblNoPicture_Click);
        this.lblNoPicture.DoubleClick += new System.EventHandler(this.lblNoPicture_DoubleClick);
        // 
        // pnVsBadge
        // 
        this.pnVsBadge.BackColor = System.Drawing.Color.DarkRed;
        this.pnVsBadge.BorderStyle = (System.Windows.Forms.BorderStyle)ArrayDataAccess.GetIntElement(1);
        this.pnVsBadge.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(178), ArrayDataAccess.GetIntElement(33));
        this.pnVsBadge.Name = StringTable.GetString(7865);
        this.pnVsBadge.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(45), ArrayDataAccess.GetIntElement(22));
        this.pnVsBadge.TabIndex = ArrayDataAccess.GetIntElement(7);
        this.pnVsBadge.Visible = ArrayDataAccess.GetIntElement(0) != 0;
        // 
        // pbxPreview
        // 
        this.pbxPreview.Anchor = (System.Windows.Forms.AnchorStyles)ArrayDataAccess.GetIntElement(27);
        this.pbxPreview.BackColor = System.Drawing.SystemColors.Window;
        this.pbxPreview.BorderStyle = (System.Windows.Forms.BorderStyle)ArrayDataAccess.GetIntElement(1);
        this.pbxPreview.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(33), ArrayDataAccess.GetIntElement(33));
        this.pbxPreview.Name = StringTable.GetString(7751);
        this.pbxPreview.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(77), ArrayDataAccess.GetIntElement(77));
        this.pbxPreview.TabIndex = ArrayDataAccess.GetIntElement(25);
        this.pbxPreview.TabStop = ArrayDataAccess.GetIntElement(0) != 0;
        this.pbxPreview.Click += new System.EventHandler(this.pbxPreview_Click);
        this.pbxPreview.DoubleClick += new System.EventHandler(this.pbxPreview_DoubleClick);
        // 
        // pnVsAll
        // 
        this.pnVsAll.BackColor = System.Drawing.Color.FromArgb(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(127), ArrayDataAccess.GetIntElement(128));
        this.pnVsAll.Dock = (System.Windows.Forms.DockStyle)ArrayDataAccess.GetIntElement(4);
        this.pnVsAll.Location = new System.Drawing.Point(ArrayDataAccess.GetIntElement(0), ArrayDataAccess.GetIntElement(101));
        this.pnVsAll.Name = StringTable.GetString(7778);
        this.pnVsAll.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(66), ArrayDataAccess.GetIntElement(44));
        this.pnVsAll.TabIndex = ArrayDataAccess.GetIntElement(8);
        this.pnVsAll.Visible = ArrayDataAccess.GetIntElement(0) != 0;
        // 
        // PagePreview
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(ArrayDataAccess.GetFloatElement(7), ArrayDataAccess.GetFloatElement(8));
        this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ArrayDataAccess.GetIntElement(1);
        this.BackColor = System.Drawing.Color.WhiteSmoke;
        this.Controls.Add(this.lblNoPicture);
        this.Controls.Add(this.pnVsBadge);
        this.Controls.Add(this.pnVsAll);
        this.Controls.Add(this.pbxPreview);
        this.Name = StringTable.GetString(7798);
        this.Size = new System.Drawing.Size(ArrayDataAccess.GetIntElement(66), ArrayDataAccess.GetIntElement(66));
        this.Click += new System.EventHandler(this.PagePreview_Click);
        this.DoubleClick += new System.EventHandler(this.PagePreview_DoubleClick);
        ((System.ComponentModel.ISupportInitialize)this.pbxPreview).EndInit();
        this.ResumeLayout(ArrayDataAccess.GetIntElement(0) != 0);
    }
}
#pragma warning restore 1591
