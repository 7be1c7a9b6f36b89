/*
 * Shows a bitmap in a picture box, or a bold red text label when given no bitmap, with a small
 * content panel and a bottom-docked overlay panel that callers show and hide. Clicks and
 * double-clicks on the picture box, the label or the control's own background go to two private
 * delegate fields. Each is raised again with this control as sender, so subscribers need not know
 * which child was hit. Subscribers join and leave through the Add/Remove methods rather than C#
 * events. The constructor's index is kept for callers to read back, and the caption is a stored
 * string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class StatusPanel : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Invocation lists built by the Add/Remove methods; null means no subscribers, which the
    /// forwarding handlers check before invoking.
    /// </summary>
    private System.EventHandler clickHandler;
    private System.EventHandler doubleClickHandler;
    private int selectedIndex;
    private string caption;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label noImageLabel;
    private System.Windows.Forms.Panel contentPanel;
    private System.Windows.Forms.PictureBox pictureBox;
    private System.Windows.Forms.Panel overlayPanel;
    public StatusPanel(int index)
    {
        this.InitializeComponent();
        this.SetSelectedIndex(index);
    }
    public void AddClickHandler(EventHandler handler)
    {
        System.EventHandler current;
        System.EventHandler previous;
        current = this.clickHandler;
        do
        {
            previous = current;
            System.EventHandler combined = (EventHandler)System.Delegate.Combine(previous, handler);
            // CompareExchange writes combined only if the field still holds previous. If another
            // thread changed it in between, the returned value differs, previous is refreshed and
            // the combine is redone, so no concurrent subscription is lost.
            current = System.Threading.Interlocked.CompareExchange(ref this.clickHandler, combined, previous);
        } while ((object)current != (object)previous);
    }
    public void RemoveClickHandler(EventHandler handler)
    {
        System.EventHandler current;
        System.EventHandler previous;
        current = this.clickHandler;
        do
        {
            previous = current;
            // Delegate.Remove drops the last occurrence of handler. If it is absent the list comes
            // back unchanged, and removing the only handler leaves null.
            System.EventHandler combined = (EventHandler)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.clickHandler, combined, previous);
        } while ((object)current != (object)previous);
    }
    /// <summary>
    /// Same compare-and-swap loop as AddClickHandler, applied to the double-click list.
    /// </summary>
    public void AddDoubleClickHandler(EventHandler handler)
    {
        System.EventHandler current;
        System.EventHandler previous;
        current = this.doubleClickHandler;
        do
        {
            previous = current;
            System.EventHandler combined = (EventHandler)System.Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.doubleClickHandler, combined, previous);
        } while ((object)current != (object)previous);
    }
    public void RemoveDoubleClickHandler(EventHandler handler)
    {
        System.EventHandler current;
        System.EventHandler previous;
        current = this.doubleClickHandler;
        do
        {
            previous = current;
            System.EventHandler combined = (EventHandler)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.doubleClickHandler, combined, previous);
        } while ((object)current != (object)previous);
    }
    public int GetSelectedIndex()
    {
        return this.selectedIndex;
    }
    private void SetSelectedIndex(int index)
    {
        this.selectedIndex = index;
    }
    /// <summary>
    /// A null image only reveals the label. Zoom scales a bitmap to fit the 77x77 box with its
    /// aspect ratio kept, e.g. a 154x77 bitmap is drawn about 77x38.
    /// </summary>
    public void SetImage(System.Drawing.Bitmap image)
    {
        if (image == null)
        {
            noImageLabel.Visible = true;
        }
        else
        {
            pictureBox.BackgroundImageLayout = ImageLayout.Zoom;
            pictureBox.BackgroundImage = image;
        }
    }
    public bool IsContentVisible()
    {
        return contentPanel.Visible;
    }
    public void SetContentVisible(bool visible)
    {
        contentPanel.Visible = visible;
    }
    public string GetCaption()
    {
        return caption;
    }
    public void SetCaption(string value)
    {
        caption = value;
    }
    public void HideOverlay()
    {
        overlayPanel.Visible = false;
    }
    public void ShowOverlay()
    {
        overlayPanel.Visible = true;
    }
    public bool IsOverlayVisible()
    {
        return overlayPanel.Visible;
    }
    /// <summary>
    /// The sender is replaced with this control and the EventArgs pass through unchanged.
    /// </summary>
    private void OnPictureBoxClick(object sender, System.EventArgs e)
    {
        if (clickHandler != null)
            clickHandler(this, e);
    }
    private void OnPanelClick(object sender, System.EventArgs e)
    {
        if (clickHandler != null)
            clickHandler(this, e);
    }
    private void OnLabelClick(object sender, System.EventArgs e)
    {
        if (clickHandler != null)
            clickHandler(this, e);
    }
    private void OnLabelDoubleClick(object sender, System.EventArgs e)
    {
        if (doubleClickHandler != null)
            doubleClickHandler(this, e);
    }
    private void OnPanelDoubleClick(object sender, System.EventArgs e)
    {
        if (doubleClickHandler != null)
            doubleClickHandler(this, e);
    }
    private void OnPictureBoxDoubleClick(object sender, System.EventArgs e)
    {
        if (doubleClickHandler != null)
            doubleClickHandler(this, e);
    }
    /// <summary>
    /// When disposing is true the components container is released; the base call disposes the
    /// child controls added in InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
            if (components != null)
                components.Dispose();
        base.Dispose(disposing);
    }
    /// <summary>
    /// Controls added earlier sit higher in z-order, so the label, added first, covers the picture
    /// box, added last. The BeginInit/EndInit and SuspendLayout/ResumeLayout pairs stop layout
    /// being redone for each property set.
    /// </summary>
    private void InitializeComponent()
    {
        this.noImageLabel = new System.Windows.Forms.Label();
        this.contentPanel = new System.Windows.Forms.Panel();
        this.pictureBox = new System.Windows.Forms.PictureBox();
        this.overlayPanel = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.noImageLabel.BackColor = System.Drawing.Color.White;
        this.noImageLabel.Click += new System.EventHandler(this.OnLabelClick);
        this.noImageLabel.DoubleClick += new System.EventHandler(this.OnLabelDoubleClick);
        this.noImageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.noImageLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.noImageLabel.Location = new System.Drawing.Point(52, 52);
        this.noImageLabel.Name = "label1";
        this.noImageLabel.Size = new System.Drawing.Size(105, 105);
        this.noImageLabel.TabIndex = 44;
        this.noImageLabel.Text = "Include All";
        this.noImageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.noImageLabel.Visible = false;
        // 
        // panel1
        // 
        this.contentPanel.BackColor = System.Drawing.Color.DarkRed;
        this.contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.contentPanel.Location = new System.Drawing.Point(178, 33);
        this.contentPanel.Name = "panel1";
        this.contentPanel.Size = new System.Drawing.Size(45, 22);
        this.contentPanel.TabIndex = 7;
        this.contentPanel.Visible = false;
        // 
        // pictureBox1
        // 
        this.pictureBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.pictureBox.BackColor = System.Drawing.SystemColors.Window;
        this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pictureBox.Location = new System.Drawing.Point(33, 33);
        this.pictureBox.Name = "pictureBox1";
        this.pictureBox.Size = new System.Drawing.Size(77, 77);
        this.pictureBox.TabIndex = 25;
        this.pictureBox.TabStop = false;
        this.pictureBox.Click += new System.EventHandler(this.OnPictureBoxClick);
        this.pictureBox.DoubleClick += new System.EventHandler(this.OnPictureBoxDoubleClick);
        // 
        // panel2
        // 
        this.overlayPanel.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
        this.overlayPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.overlayPanel.Location = new System.Drawing.Point(0, 101);
        this.overlayPanel.Name = "panel2";
        this.overlayPanel.Size = new System.Drawing.Size(66, 44);
        this.overlayPanel.TabIndex = 4;
        this.overlayPanel.Visible = false;
        // 
        // PreviewCtrl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.WhiteSmoke;
        this.Controls.Add(this.noImageLabel);
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.overlayPanel);
        this.Controls.Add(this.pictureBox);
        this.Name = "PreviewCtrl";
        this.Size = new System.Drawing.Size(66, 66);
        this.Click += new System.EventHandler(this.OnPanelClick);
        this.DoubleClick += new System.EventHandler(this.OnPanelDoubleClick);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
        this.ResumeLayout(false);
    }
}
