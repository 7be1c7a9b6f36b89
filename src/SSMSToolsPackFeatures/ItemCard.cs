/*
 * A Windows Forms user control that shows an image beside a thin coloured strip and a bordered
 * box, and raises one click event for left single clicks on any of its five regions. Each click
 * event carries a NodeIdentity built from the card's stored value and index. The constructor
 * stores these, sets the image, clears the flag and starts an empty Items list. SetConsumption
 * stores a consumption index, which DisplayIdleStageCheckReapplyKey later turns into the strip
 * colour while setting the flag. DisplayConsumptionLevelStage whitens the strip and clears the
 * flag, and SetToolTipText puts one text on every child control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SSMSToolsPackC10;

internal sealed partial class ItemCard : UserControl
{
    /// <summary>
    /// Backing delegate for Add_Click and Remove_Click. It stays null until a handler subscribes,
    /// which is why every click handler checks it before invoking.
    /// </summary>
    private EventHandler<NodeIdentity> clickEvent;
    private string toolTipText;
    internal IList<ProductItem> Items;
    private long customValue;
    private int associatedQueryNumberIndex;
    private double consumptionIndex;
    /// <summary>
    /// Set false by the constructor and DisplayConsumptionLevelStage, and true by
    /// DisplayIdleStageCheckReapplyKey. It is only exposed through its getter.
    /// </summary>
    private bool loadCustomToolStripItemVisible;

    private IContainer components;
    private PictureBox PictureBox;
    private Panel IconSideBackPanel;
    private Panel QueryNumberBackPanel;
    private Panel TimingBackPanel;
    private ToolTip ToolTip;
    private Panel TimingPanel;

    internal void Add_Click(EventHandler<NodeIdentity> handler)
    {
        EventHandler<NodeIdentity> current = this.clickEvent;

        EventHandler<NodeIdentity> previous;
        // This loop subscribes without a lock. It combines a snapshot with the handler and swaps
        // the result in only if the field still holds that snapshot. If another thread changed the
        // field first, CompareExchange returns the newer delegate, which no longer equals the
        // snapshot, so the loop retries from it.
        do
        {
            previous = current;
            current = Interlocked.CompareExchange<EventHandler<NodeIdentity>>(ref this.clickEvent,
                (EventHandler<NodeIdentity>)Delegate.Combine(previous, handler),
                current);
        } while (current != previous);
    }

    internal void Remove_Click(EventHandler<NodeIdentity> handler)
    {
        EventHandler<NodeIdentity> current = this.clickEvent;

        EventHandler<NodeIdentity> previous;
        // This is the same retry loop with Delegate.Remove. Removing a handler that was never
        // added leaves the list unchanged, and removing the last one leaves null.
        do
        {
            previous = current;
            current = Interlocked.CompareExchange<EventHandler<NodeIdentity>>(ref this.clickEvent,
                (EventHandler<NodeIdentity>)Delegate.Remove(previous, handler), current);
        } while (current != previous);
    }

    /// <summary>
    /// Chaining to this() runs InitializeComponent first, so PictureBox exists before its Image is
    /// assigned.
    /// </summary>
    internal ItemCard(System.Drawing.Image img, long customValue, int associatedQueryNumberIndex,
        string name) : this()
    {
        // This overwrites the "CustomTool" name set in InitializeComponent, and SetToolTipText
        // later reads it.
        Name = name;
        SetCustomValue(customValue);
        SetAssociatedQueryNumberIndex(associatedQueryNumberIndex);
        PictureBox.Image = img;
        SetLoadCustomToolStripItemVisible(false);
        Items = new List<ProductItem>();
    }

    internal ItemCard()
    {
        InitializeComponent();
    }

    internal string GetToolTipText()
    {
        return this.toolTipText;
    }

    internal void SetToolTipText(string customToolTipText)
    {
        long customValue = this.GetCustomValue();
        // For example, value 42 with Name "Scan" gives "42 Scan". A null argument also passes the
        // check and appends two empty lines, because concatenating null adds nothing.
        this.toolTipText = customValue + " " + this.Name;
        if (customToolTipText != "")
        {
            this.toolTipText = this.toolTipText + Environment.NewLine + Environment.NewLine +
                               customToolTipText;
        }

        // The same text goes on each child control, so it appears wherever the pointer rests on
        // the card.
        this.ToolTip.SetToolTip(this.PictureBox, this.toolTipText);
        this.ToolTip.SetToolTip(this.IconSideBackPanel, this.toolTipText);
        this.ToolTip.SetToolTip(this.QueryNumberBackPanel, this.toolTipText);
        this.ToolTip.SetToolTip(this.TimingBackPanel, this.toolTipText);
        this.ToolTip.SetToolTip(this.TimingPanel, this.toolTipText);
    }

    internal long GetCustomValue()
    {
        return this.customValue;
    }

    private void SetCustomValue(long customValue)
    {
        this.customValue = customValue;
    }

    internal int GetAssociatedQueryNumberIndex()
    {
        return this.associatedQueryNumberIndex;
    }

    private void SetAssociatedQueryNumberIndex(int associatedQueryNumberIndex)
    {
        this.associatedQueryNumberIndex = associatedQueryNumberIndex;
    }

    internal double GetConsumptionIndex()
    {
        return this.consumptionIndex;
    }

    private void SetConsumptionIndex(double consumptionIndex)
    {
        this.consumptionIndex = consumptionIndex;
    }

    internal bool GetLoadCustomToolStripItemVisible()
    {
        return this.loadCustomToolStripItemVisible;
    }

    private void SetLoadCustomToolStripItemVisible(bool loadCustomToolStripItemVisible)
    {
        this.loadCustomToolStripItemVisible = loadCustomToolStripItemVisible;
    }

    internal void SetConsumption(double consumptionIndex, int level)
    {
        this.SetConsumptionIndex(consumptionIndex);
        // The level is handed to UpdateStripColor; only the index stored before it feeds the strip colour.
        this.UpdateStripColor(level);
    }

    internal void DisplayConsumptionLevelStage()
    {
        // A white strip marks this stage until DisplayIdleStageCheckReapplyKey recolours it.
        this.TimingPanel.BackColor = System.Drawing.Color.White;
        this.SetLoadCustomToolStripItemVisible(false);
    }

    internal void DisplayIdleStageCheckReapplyKey()
    {
        this.TimingPanel.BackColor = this.GetConsumptionColor();
        this.SetLoadCustomToolStripItemVisible(true);
    }

    private System.Drawing.Color GetConsumptionColor()
    {
        System.Drawing.Color color;

        // An index of 4 or less gives green, above 4 up to 5 gives orange, and anything else gives
        // red. So 4.5 is orange and 5.01 is red, and NaN fails both comparisons and falls to red.
        if (GetConsumptionIndex() <= 4)
        {
            color = System.Drawing.Color.DarkGreen;
        }
        else if (GetConsumptionIndex() > 4 && GetConsumptionIndex() <= 5)
        {
            color = System.Drawing.Color.DarkOrange;
        }
        else
        {
            color = System.Drawing.Color.DarkRed;
        }

        return color;
    }

    private void PictureBox_Click(object sender, MouseEventArgs e)
    {
        // The second press of a double click arrives with Clicks 2, so only single left clicks
        // reach subscribers.
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.clickEvent != null)
            {
                this.clickEvent(this,
                    new NodeIdentity(GetCustomValue(), GetAssociatedQueryNumberIndex()));
            }
        }
    }

    /// <summary>
    /// Only this region passes true as the third NodeIdentity argument, so subscribers can tell a
    /// click on the bordered box apart from the others.
    /// </summary>
    private void TimingBackPanel_Click(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.clickEvent != null)
            {
                this.clickEvent(this,
                    new NodeIdentity(GetCustomValue(),
                        GetAssociatedQueryNumberIndex(), true));
            }
        }
    }

    private void QueryNumberBackPanel_Click(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.clickEvent != null)
            {
                this.clickEvent(this,
                    new NodeIdentity(GetCustomValue(),
                        GetAssociatedQueryNumberIndex()));
            }
        }
    }

    private void TimingPanel_Click(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.clickEvent != null)
            {
                this.clickEvent(this,
                    new NodeIdentity(GetCustomValue(),
                        GetAssociatedQueryNumberIndex()));
            }
        }
    }

    private void IconSideBackPanel_Click(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && e.Clicks == 1)
        {
            if (this.clickEvent != null)
            {
                this.clickEvent(this,
                    new NodeIdentity(GetCustomValue(),
                        GetAssociatedQueryNumberIndex()));
            }
        }
    }

    /// <summary>
    /// The components container owns the ToolTip, so disposing it releases the ToolTip too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// IconSideBackPanel docks left and holds the picture plus the 4-pixel strip docked on its
    /// right edge. QueryNumberBackPanel docks beside it and holds the bordered box. Each region
    /// gets its own MouseClick handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.PictureBox = new System.Windows.Forms.PictureBox();
        this.IconSideBackPanel = new System.Windows.Forms.Panel();
        this.TimingPanel = new System.Windows.Forms.Panel();
        this.QueryNumberBackPanel = new System.Windows.Forms.Panel();
        this.TimingBackPanel = new System.Windows.Forms.Panel();
        this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize) (this.PictureBox)).BeginInit();
        this.IconSideBackPanel.SuspendLayout();
        this.QueryNumberBackPanel.SuspendLayout();
        this.SuspendLayout();
        this.PictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.PictureBox.BackColor = System.Drawing.Color.White;
        this.PictureBox.Location = new System.Drawing.Point(18, 18);
        this.PictureBox.Name = "PictureBox";
        this.PictureBox.Size = new System.Drawing.Size(38, 38);
        this.PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.PictureBox.TabIndex = 0;
        this.PictureBox.TabStop = false;
        this.PictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureBox_Click);
        this.IconSideBackPanel.BackColor = System.Drawing.Color.White;
        this.IconSideBackPanel.Controls.Add(this.TimingPanel);
        this.IconSideBackPanel.Controls.Add(this.PictureBox);
        this.IconSideBackPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.IconSideBackPanel.Location = new System.Drawing.Point(0, 0);
        this.IconSideBackPanel.Name = "IconSideBackPanel";
        this.IconSideBackPanel.Size = new System.Drawing.Size(53, 243);
        this.IconSideBackPanel.TabIndex = 4;
        this.IconSideBackPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.IconSideBackPanel_Click);
        this.TimingPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.TimingPanel.Location = new System.Drawing.Point(0, 0);
        this.TimingPanel.Name = "MemoryPanel";
        this.TimingPanel.Size = new System.Drawing.Size(4, 243);
        this.TimingPanel.TabIndex = 1;
        this.TimingPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TimingPanel_Click);
        this.QueryNumberBackPanel.BackColor = System.Drawing.Color.White;
        this.QueryNumberBackPanel.Controls.Add(this.TimingBackPanel);
        this.QueryNumberBackPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.QueryNumberBackPanel.Location = new System.Drawing.Point(53, 0);
        this.QueryNumberBackPanel.Name = "QueryNumberBackPanel";
        this.QueryNumberBackPanel.Size = new System.Drawing.Size(36, 243);
        this.QueryNumberBackPanel.TabIndex = 1;
        this.QueryNumberBackPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.QueryNumberBackPanel_Click);
        this.TimingBackPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.TimingBackPanel.BackColor = System.Drawing.Color.White;
        this.TimingBackPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.TimingBackPanel.Location = new System.Drawing.Point(1, 18);
        this.TimingBackPanel.Name = "MemoryBackPanel";
        this.TimingBackPanel.Size = new System.Drawing.Size(23, 38);
        this.TimingBackPanel.TabIndex = 4;
        this.TimingBackPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TimingBackPanel_Click);
        this.ToolTip.AutomaticDelay = 57;
        this.ToolTip.AutoPopDelay = 200;
        this.ToolTip.InitialDelay = 57;
        this.ToolTip.ReshowDelay = 59;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.White;
        this.CausesValidation = false;
        this.Controls.Add(this.IconSideBackPanel);
        this.Controls.Add(this.QueryNumberBackPanel);
        this.DoubleBuffered = true;
        this.Name = "CustomTool";
        this.Size = new System.Drawing.Size(44, 243);
        ((System.ComponentModel.ISupportInitialize) (this.PictureBox)).EndInit();
        this.IconSideBackPanel.ResumeLayout(false);
        this.QueryNumberBackPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
