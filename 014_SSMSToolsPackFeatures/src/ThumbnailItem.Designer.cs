using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// A tile that shows an image, or a placeholder text when there is no image.
/// </summary>
internal sealed class ThumbnailItem : UserControl 
{
    private System.EventHandler pickedEvent;
    private System.EventHandler doublePickedEvent;

    /// <summary>
    /// Position of the item.
    /// </summary>
    private int index;
    private string caption;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label statusLabel;
    private System.Windows.Forms.Panel connectingContainer;
    private System.Windows.Forms.PictureBox backgroundContainer;
    private System.Windows.Forms.Panel iconContainer;
    
    public ThumbnailItem(int index) {
        this.InitializeComponent();
        this.SetIndex(index);
    }

    #region Events
    /// <summary>
    /// Subscribes to a click on the item
    /// </summary>
    public void AddPicked(System.EventHandler value) {
        System.EventHandler oldPicked;
        System.EventHandler currentPicked = this.pickedEvent;
        do
        {
            oldPicked = currentPicked;
            System.EventHandler newPicked = (System.EventHandler)System.Delegate.Combine(oldPicked, value);
            currentPicked = System.Threading.Interlocked.CompareExchange(ref pickedEvent, newPicked, oldPicked);
        } while ((object)currentPicked != (object)oldPicked);
    }
    
    /// <summary>
    /// Unsubscribes from a click on the item
    /// </summary>
    public void RemovePicked(System.EventHandler value) {
        System.EventHandler oldPicked;
        System.EventHandler currentPicked = this.pickedEvent;
        do
        {
            oldPicked = currentPicked;
            System.EventHandler newPicked = (System.EventHandler)System.Delegate.Remove(oldPicked, value);
            currentPicked = System.Threading.Interlocked.CompareExchange(ref pickedEvent, newPicked, oldPicked);
        } while ((object)currentPicked != (object)oldPicked);
    }
    
    /// <summary>
    /// Subscribes to a double click on the item
    /// </summary>
    public void AddDoublePicked(System.EventHandler value) {
        System.EventHandler oldDoublePicked;
        System.EventHandler currentDoublePicked = this.doublePickedEvent;
        do
        {
            oldDoublePicked = currentDoublePicked;
            System.EventHandler newDoublePicked = (System.EventHandler)System.Delegate.Combine(oldDoublePicked, value);
            currentDoublePicked = System.Threading.Interlocked.CompareExchange(ref doublePickedEvent, newDoublePicked, oldDoublePicked);
        } while ((object)currentDoublePicked != (object)oldDoublePicked);
    }
    
    /// <summary>
    /// Unsubscribes from a double click on the item
    /// </summary>
    public void RemoveDoublePicked(System.EventHandler value) {
        System.EventHandler oldDoublePicked;
        System.EventHandler currentDoublePicked = this.doublePickedEvent;
        do
        {
            oldDoublePicked = currentDoublePicked;
            System.EventHandler newDoublePicked = (System.EventHandler)System.Delegate.Remove(oldDoublePicked, value);
            currentDoublePicked = System.Threading.Interlocked.CompareExchange(ref doublePickedEvent, newDoublePicked, oldDoublePicked);
        } while ((object)currentDoublePicked != (object)oldDoublePicked);
    }
    #endregion

    #region State
    public int GetIndex() {
        return this.index;
    }

    private void SetIndex(int value) {
        this.index = value;
    }
    
    public void SetImage(Bitmap image) {
        
        if (image == null) {
            this.statusLabel.Visible = true;
            return;
        }
        
        this.backgroundContainer.BackgroundImageLayout = ImageLayout.Stretch;
        this.backgroundContainer.BackgroundImage = image;
    }

    public bool IsContentVisible() {
        return this.connectingContainer.Visible;
    }

    public void SetContentVisible(bool value) {
        this.connectingContainer.Visible = value;
    }

    public string GetCaption() {
        return this.caption;
    }

    public void SetCaption(string value) {
        this.caption = value;
    }

    public void HideOverlay() {
        this.iconContainer.Visible = false;
    }

    public void ShowOverlay() {
        this.iconContainer.Visible = true;
    }

    public bool IsOverlayVisible() {
        return this.iconContainer.Visible;
    }

    #endregion

    /// <summary>
    /// Triggered if the image is clicked.
    /// </summary>
    private void OnImageClick(object sender, System.EventArgs e) {
        if (pickedEvent != null) {
            pickedEvent(this, e);
        }
    }

    /// <summary>
    /// Triggered if the control itself is clicked.
    /// </summary>
    private void OnControlClick(object sender, System.EventArgs e) {
        if (pickedEvent != null) {
            pickedEvent(this, e);
        }
    }

    /// <summary>
    /// Triggered if the label is clicked.
    /// </summary>
    private void OnLabelClick(object sender, System.EventArgs e) {
        if (pickedEvent != null) {
            pickedEvent(this, e);
        }
    }

    /// <summary>
    /// Triggered if the label is double clicked.
    /// </summary>
    private void OnLabelDoubleClick(object sender, System.EventArgs e) {
        if (doublePickedEvent != null) {
            doublePickedEvent(this, e);
        }
    }

    /// <summary>
    /// Triggered if the control itself is double clicked.
    /// </summary>
    private void OnControlDoubleClick(object sender, System.EventArgs e) {
        if (doublePickedEvent != null) {
            doublePickedEvent(this, e);
        }
    }

    /// <summary>
    /// Triggered if the image is double clicked.
    /// </summary>
    private void OnImageDoubleClick(object sender, System.EventArgs e) {
        if (this.doublePickedEvent != null) {
            this.doublePickedEvent(this, e);
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.statusLabel = new System.Windows.Forms.Label();
        this.connectingContainer = new System.Windows.Forms.Panel();
        this.backgroundContainer = new System.Windows.Forms.PictureBox();
        this.iconContainer = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.backgroundContainer)).BeginInit();
        this.SuspendLayout();
        // 
        // statusLabel
        // 
        this.statusLabel.BackColor = System.Drawing.Color.White;
        this.statusLabel.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.statusLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.statusLabel.Location = new System.Drawing.Point(52, 52);
        this.statusLabel.Name = "statusLabel";
        this.statusLabel.Size = new System.Drawing.Size(105, 105);
        this.statusLabel.TabIndex = 44;
        this.statusLabel.Text = "closed";
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.statusLabel.Visible = false;
        this.statusLabel.Click += new System.EventHandler(this.OnLabelClick);
        this.statusLabel.DoubleClick += new System.EventHandler(this.OnLabelDoubleClick);
        // 
        // connectingContainer
        // 
        this.connectingContainer.BackColor = System.Drawing.Color.DarkRed;
        this.connectingContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.connectingContainer.Location = new System.Drawing.Point(178, 33);
        this.connectingContainer.Name = "connectingContainer";
        this.connectingContainer.Size = new System.Drawing.Size(45, 22);
        this.connectingContainer.TabIndex = 7;
        this.connectingContainer.Visible = false;
        // 
        // backgroundContainer
        // 
        this.backgroundContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.backgroundContainer.BackColor = System.Drawing.SystemColors.Window;
        this.backgroundContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.backgroundContainer.Location = new System.Drawing.Point(33, 33);
        this.backgroundContainer.Name = "backgroundContainer";
        this.backgroundContainer.Size = new System.Drawing.Size(77, 77);
        this.backgroundContainer.TabIndex = 6;
        this.backgroundContainer.TabStop = false;
        this.backgroundContainer.Click += new System.EventHandler(this.OnImageClick);
        this.backgroundContainer.DoubleClick += new System.EventHandler(this.OnImageDoubleClick);
        // 
        // iconContainer
        // 
        this.iconContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(128)))));
        this.iconContainer.Dock = System.Windows.Forms.DockStyle.Right;
        this.iconContainer.Location = new System.Drawing.Point(0, 101);
        this.iconContainer.Name = "iconContainer";
        this.iconContainer.Size = new System.Drawing.Size(66, 44);
        this.iconContainer.TabIndex = 8;
        this.iconContainer.Visible = false;
        // 
        // ThumbnailItem
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.WhiteSmoke;
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.connectingContainer);
        this.Controls.Add(this.iconContainer);
        this.Controls.Add(this.backgroundContainer);
        this.Name = "MessageWindowControl";
        this.Size = new System.Drawing.Size(66, 66);
        this.Click += new System.EventHandler(this.OnControlClick);
        this.DoubleClick += new System.EventHandler(this.OnControlDoubleClick);
        ((System.ComponentModel.ISupportInitialize)(this.backgroundContainer)).EndInit();
        this.ResumeLayout(false);

    }
    
    #endregion 
}
