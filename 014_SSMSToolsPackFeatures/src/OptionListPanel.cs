/*
 * A WinForms control that shows one radio button for each entry of ConfigCatalog.Items, checks the
 * one at the default index from EPACustomSettings, and reports the user's pick to subscribers. The
 * constructor runs the designer setup, then stacks the options, then records the collapsed height.
 * The details button switches the panel between that height and a taller one that shows every
 * option. Checking an option while a handler is subscribed stores its text, raises the event and
 * hides the panel; the close image and clicks on the background also hide it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using PostSharp.Aspects.Advices;
using PostSharp.Aspects.Dependencies;
using PostSharp.Aspects.Internals;
using PostSharp.Aspects.Serialization;
using PostSharp.Aspects.Configuration;
using PostSharp.Reflection;

internal sealed class OptionListPanel : UserControl
{
    internal OptionListPanel()
    {
        this.InitializeComponent();
        this.nextLocation = new Point(7, 8);
        this.isCollapsed = true;
        this.CreateOptions();
        this.btClose.Image = global::SSMSToolsPackFeatures.Properties.Resources.e();
        // CreateOptions moves only nextLocation, so this is still the height set by
        // InitializeComponent.
        this.collapsedHeight = this.Height;
    }

    private bool isCollapsed;
    private Point nextLocation;
    private int collapsedHeight;
    private EventHandler<PathCountEventArgs> selectionChanged;
    /// <summary>
    /// Lock-free subscribe: if another thread replaced the delegate between the read and the swap,
    /// CompareExchange returns that newer value and the loop combines again against it.
    /// </summary>
    internal void AddSelectionChanged(EventHandler<PathCountEventArgs> handler)
    {
        EventHandler<PathCountEventArgs> eventHandler = this.selectionChanged;
        EventHandler<PathCountEventArgs> eventHandler2;

        do
        {
            eventHandler2 = eventHandler;
            eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler<PathCountEventArgs>>(ref this.selectionChanged, (EventHandler<PathCountEventArgs>)System.Delegate.Combine(eventHandler2, handler), eventHandler);
        }
        while ((object)eventHandler != (object)eventHandler2);
    }

    internal void RemoveSelectionChanged(EventHandler<PathCountEventArgs> handler)
    {
        EventHandler<PathCountEventArgs> eventHandler = this.selectionChanged;
        EventHandler<PathCountEventArgs> eventHandler2;

        do
        {
            eventHandler2 = eventHandler;
            eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler<PathCountEventArgs>>(ref this.selectionChanged, (EventHandler<PathCountEventArgs>)System.Delegate.Remove(eventHandler2, handler), eventHandler);
        }
        while ((object)eventHandler != (object)eventHandler2);
    }

    private string selectedValue;
    internal string GetSelectedValue()
    {
        return this.selectedValue;
    }
    private void SetSelectedValue(string value)
    {
        this.selectedValue = value;
    }

    private void BtDetails_Click(object sender, EventArgs e)
    {
        if (this.isCollapsed)
        {
            // While collapsed, Height equals collapsedHeight, so the new height is nextLocation.Y
            // + 50: room below the last option for the 50-pixel details button. With six options,
            // Y is 8 + 6 × 46 = 284, giving 334.
            this.Height += nextLocation.Y + 50 - this.collapsedHeight;
        }
        else
        {
            this.Height = this.collapsedHeight;
        }
        this.isCollapsed = !this.isCollapsed;
        // The arrow image is flipped on every toggle, so two clicks restore its first orientation.
        this.btDetails.Image = (Image)this.RotateImage((object)this.btDetails.Image as Bitmap);
    }

    /// <summary>
    /// Draws the source onto a same-size bitmap through a transform that turns 180 degrees about
    /// the image centre.
    /// </summary>
    private Bitmap RotateImage(Bitmap source)
    {
        Bitmap result = new Bitmap(source.Width, source.Height);
        Graphics graphics = Graphics.FromImage(result);
        graphics.TranslateTransform((float)source.Width / 2.0F, (float)source.Height / 2.0F); //set the rotation point as the center into the matrix
        graphics.RotateTransform(180); //rotate
        graphics.TranslateTransform(-(float)source.Width / 2.0F, -(float)source.Height / 2.0F); //restore rotation point into the matrix
        graphics.DrawImage(source, new Point(0, 0));
        return result;
    }


    private void BtClose_MouseEnter(object sender, EventArgs e)
    {
        this.btClose.Image = global::SSMSToolsPackFeatures.Properties.Resources.d();
    }

    private void BtClose_MouseLeave(object sender, EventArgs e)
    {
        this.btClose.Image = global::SSMSToolsPackFeatures.Properties.Resources.e();
    }

    private void BtClose_Click(object sender, EventArgs e)
    {
        this.Hide();
    }

    private void Option_CheckedChanged(object sender, EventArgs e)
    {
        RadioButton radioButton = sender as RadioButton;
        // CheckedChanged also fires on the button that loses its check, so testing Checked raises
        // the event once per pick. With no subscriber, nothing is stored and the panel stays open.
        if (this.selectionChanged != null && radioButton.Checked)

        {
            this.SetSelectedValue(radioButton.Text);
            this.selectionChanged(this, new PathCountEventArgs(this.GetSelectedValue(), 1));
            this.Hide();
        }
    }

    private void CreateOptions()
    {
        for (int index = 0; index < ConfigCatalog.Items.Count; index++)
        {
            ConfigItem item = ConfigCatalog.Items[index];
            RadioButton radioButton = new RadioButton();
            this.Controls.Add(radioButton);
            // Names run optiondlg0, optiondlg1 and so on, following catalog order.
            radioButton.Name = "optiondlg" + index.ToString();
            radioButton.Text = item.GetValue();
            toolTip.SetToolTip(radioButton, item.GetNote());
            // The default is checked before CheckedChanged is wired below, so it sets the stored
            // value without raising the event or hiding the panel.
            if (index == SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DefaultOperatorComparisonPropertyIndex)
            {
                radioButton.Checked = true;
                this.SetSelectedValue(radioButton.Text);
            }
            radioButton.Location = this.nextLocation;
            radioButton.AutoSize = true;
            // Each option sits 46 pixels below the previous one; the final value is used by
            // BtDetails_Click to size the expanded panel.
            this.nextLocation.Y += 46;
            // Sends the option behind btDetails and btClose, so those stay on top where they
            // overlap.
            radioButton.SendToBack();
            radioButton.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            radioButton.MouseEnter += new System.EventHandler(this.Option_MouseEnter);
            radioButton.MouseLeave += new System.EventHandler(this.Option_MouseLeave);
        }
    }

    /// <summary>
    /// Restores the panel's white background when the pointer leaves an option.
    /// </summary>
    private void Option_MouseLeave(object sender, EventArgs e)
    {
        (sender as RadioButton).BackColor = Color.White;
    }

    /// <summary>
    /// Highlights the option under the pointer.
    /// </summary>
    private void Option_MouseEnter(object sender, EventArgs e)
    {
        (sender as RadioButton).BackColor = Color.Wheat;
    }

    private void OptionListPanel_MouseClick(object sender, MouseEventArgs e)
    {
        this.Hide();
    }

    /// <summary>
    /// The components container owns the tooltip, so disposing it releases the tooltip too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private IContainer components;
    private Button btDetails;
    private ToolTip toolTip;
    private PictureBox btClose;

    /// <summary>
    /// btDetails is anchored to the bottom, so it follows the bottom edge when BtDetails_Click
    /// changes Height.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.btClose = new System.Windows.Forms.PictureBox();
        this.btDetails = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.btClose)).BeginInit();
        this.SuspendLayout();
        this.toolTip.AutoPopDelay = 340;
        this.toolTip.InitialDelay = 341;
        this.toolTip.ReshowDelay = 66;
        // 
        // btClose
        // 
        this.btClose.Location = new System.Drawing.Point(342, 1);
        this.btClose.Name = "btClose";
        this.btClose.Size = new System.Drawing.Size(33, 33);
        this.btClose.TabIndex = 1;
        this.btClose.TabStop = false;
        this.btClose.Click += new System.EventHandler(this.BtClose_Click);
        this.btClose.MouseEnter += new System.EventHandler(this.BtClose_MouseEnter);
        this.btClose.MouseLeave += new System.EventHandler(this.BtClose_MouseLeave);
        // 
        // btDetails
        // 
        this.btDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btDetails.BackColor = System.Drawing.Color.White;
        this.btDetails.FlatAppearance.BorderSize = 0;
        this.btDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btDetails.Image = global::SSMSToolsPackFeatures.Properties.Resources.ab();
        this.btDetails.Location = new System.Drawing.Point(-1, 194);
        this.btDetails.Name = "btDetails";
        this.btDetails.Size = new System.Drawing.Size(343, 50);
        this.btDetails.TabIndex = 0;
        this.btDetails.TabStop = false;
        this.btDetails.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.btDetails.UseVisualStyleBackColor = false;
        this.btDetails.Click += new System.EventHandler(this.BtDetails_Click);
        // 
        // od
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.White;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.btDetails);
        this.Controls.Add(this.btClose);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "od";
        this.Size = new System.Drawing.Size(330, 268);
        this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OptionListPanel_MouseClick);
        ((System.ComponentModel.ISupportInitialize)(this.btClose)).EndInit();
        this.ResumeLayout(false);
    }

}
