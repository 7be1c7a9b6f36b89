/*
 * Shows a pop-up panel with one radio button per entry in DefaultSettings.Settings, and marks the
 * entry at the configured default index as checked. Checking a radio stores its text, hides the
 * panel and raises selectionChanged with an OperatorFilter. The expand button toggles the height
 * between the designer's collapsed size and a size that fits every radio. The constructor must run
 * InitializeComponent before CreateRadioButtons, and must read collapsedHeight after both.
 */
using System;
using SSMSToolsPackFeatures.Properties;
using SSMSToolsPackFeatures.SqlEPA;
using SSMSToolsPackC10;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class RadioOptionPanel : UserControl
{
    internal RadioOptionPanel()
    {
        this.InitializeComponent();
        this.isCollapsed = true;
        this.nextLocation = new Point(4, 3);
        this.CreateRadioButtons();
        // Saved before any expansion, so it holds the designer height of 200 and is the height to
        // restore on collapse.
        this.collapsedHeight = this.Height;
        this.closePictureBox.Image = Resources.arrowDown_8b0905_24px;
    }

    /// <summary>
    /// Retries the compare-exchange until no other thread has replaced the delegate between the
    /// read and the write, so concurrent subscriptions are not lost.
    /// </summary>
    internal void AddSelectionChanged(EventHandler<OperatorFilter> handler)
    {
        EventHandler<OperatorFilter> current = this.selectionChanged;
        EventHandler<OperatorFilter> previous;
        do
        {
            previous = current;
            EventHandler<OperatorFilter> value = (EventHandler<OperatorFilter>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref this.selectionChanged, value, previous);
        }
        while (current != previous);
    }

    internal void RemoveSelectionChanged(EventHandler<OperatorFilter> handler)
    {
        EventHandler<OperatorFilter> current = this.selectionChanged;
        EventHandler<OperatorFilter> previous;
        do
        {
            previous = current;
            EventHandler<OperatorFilter> value = (EventHandler<OperatorFilter>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.selectionChanged, value, previous);
        }
        while (current != previous);
    }

    internal string GetSelectedValue()
    {
        return this.selectedValue;
    }

    private void SetSelectedValue(string value)
    {
        this.selectedValue = value;
    }

    private void ExpandButton_Click(object sender, EventArgs e)
    {
        if (this.isCollapsed)
        {
            // While collapsed, Height equals collapsedHeight, so the new height is nextLocation.Y
            // + 14. With 12 settings, Y ends at 3 + 12 × 19 = 231, so the panel grows to 245. The
            // bottom-anchored expand button moves down with it.
            this.Height += this.nextLocation.Y + 14 - this.collapsedHeight;
        }
        else
        {
            this.Height = this.collapsedHeight;
        }
        this.isCollapsed = !this.isCollapsed;
        // Each toggle flips the current arrow image, so the arrow points up while the panel is
        // expanded and down while it is collapsed.
        this.expandButton.Image = this.RotateImage(this.expandButton.Image as Bitmap);
    }

    /// <summary>
    /// Rotates the image 180° about its center by shifting the origin to the middle, rotating, and
    /// shifting back before drawing.
    /// </summary>
    private Bitmap RotateImage(Bitmap image)
    {
        Bitmap bitmap = new Bitmap(image.Width, image.Height);
        Graphics graphics = Graphics.FromImage(bitmap);
        graphics.TranslateTransform(image.Width / 2f, image.Height / 2f);
        graphics.RotateTransform(180f);
        graphics.TranslateTransform(-(float)image.Width / 2f, -(float)image.Height / 2f);
        graphics.DrawImage(image, new Point(0, 0));
        return bitmap;
    }

    private void ClosePictureBox_MouseEnter(object sender, EventArgs e)
    {
        this.closePictureBox.Image = Resources.arrowDown_70b71b_24px;
    }

    private void ClosePictureBox_MouseLeave(object sender, EventArgs e)
    {
        this.closePictureBox.Image = Resources.arrowDown_8b0905_24px;
    }

    private void ClosePictureBox_Click(object sender, EventArgs e)
    {
        this.Hide();
    }

    private void Radio_CheckedChanged(object sender, EventArgs e)
    {
        RadioButton radioButton = sender as RadioButton;
        // The handler also fires for the radio being unchecked, so only the newly checked one is
        // acted on. With no subscriber, selectedValue is left unchanged.
        if (this.selectionChanged != null && radioButton.Checked)
        {
            this.SetSelectedValue(radioButton.Text);
            this.Hide();
            this.selectionChanged(this, new OperatorFilter(this.GetSelectedValue(), 1));
        }
    }

    private void CreateRadioButtons()
    {
        for (int i = 0; i < DefaultSettings.Settings.Count; i++)
        {
            Setting setting = DefaultSettings.Settings[i];
            RadioButton radioButton = new RadioButton();
            radioButton.Name = "radioOperator" + i.ToString();
            radioButton.Text = setting.GetValue();
            this.toolTip.SetToolTip(radioButton, setting.GetNote());
            // The default radio is checked before CheckedChanged is wired, so the preselection
            // raises no selectionChanged.
            if (i == EPACustomSettings.Default().DefaultOperatorComparisonPropertyIndex)
            {
                radioButton.Checked = true;
                this.SetSelectedValue(radioButton.Text);
            }
            radioButton.Location = this.nextLocation;
            this.Controls.Add(radioButton);
            // Sending each radio to the back keeps the designer's expand button and close box in
            // front where they overlap.
            radioButton.SendToBack();
            radioButton.MouseEnter += this.Radio_MouseEnter;
            radioButton.MouseLeave += this.Radio_MouseLeave;
            radioButton.CheckedChanged += this.Radio_CheckedChanged;
            // Stacks radios 19 pixels apart. After the loop, Y is the bottom of the list, which
            // ExpandButton_Click uses.
            this.nextLocation.Y += 19;
            radioButton.AutoSize = true;
        }
    }

    private void Radio_MouseLeave(object sender, EventArgs e)
    {
        (sender as RadioButton).BackColor = Color.White;
    }

    private void Radio_MouseEnter(object sender, EventArgs e)
    {
        (sender as RadioButton).BackColor = Color.Wheat;
    }

    private void Panel_MouseClick(object sender, MouseEventArgs e)
    {
        this.Hide();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new ToolTip(this.components);
        this.closePictureBox = new PictureBox();
        this.expandButton = new Button();
        ((ISupportInitialize)this.closePictureBox).BeginInit();
        base.SuspendLayout();
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;
        this.closePictureBox.Location = new Point(268, 1);
        this.closePictureBox.Name = "closePictureBox";
        this.closePictureBox.Size = new Size(8, 8);
        this.closePictureBox.TabIndex = 1;
        this.closePictureBox.TabStop = false;
        this.closePictureBox.Click += this.ClosePictureBox_Click;
        this.closePictureBox.MouseEnter += this.ClosePictureBox_MouseEnter;
        this.closePictureBox.MouseLeave += this.ClosePictureBox_MouseLeave;
        this.expandButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.expandButton.BackColor = Color.White;
        this.expandButton.FlatAppearance.BorderSize = 0;
        this.expandButton.FlatStyle = FlatStyle.Flat;
        this.expandButton.Image = Resources.Down_14px;
        this.expandButton.Location = new Point(-1, 184);
        this.expandButton.Name = "expandButton";
        this.expandButton.Size = new Size(280, 14);
        this.expandButton.TabIndex = 0;
        this.expandButton.TabStop = false;
        this.expandButton.TextAlign = ContentAlignment.TopCenter;
        this.expandButton.UseVisualStyleBackColor = false;
        this.expandButton.Click += this.ExpandButton_Click;
        base.AutoScaleMode = AutoScaleMode.None;
        this.BackColor = Color.White;
        base.BorderStyle = BorderStyle.FixedSingle;
        base.Controls.Add(this.expandButton);
        base.Controls.Add(this.closePictureBox);
        this.DoubleBuffered = true;
        this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        base.Name = "RadioOptionPanel";
        base.Size = new Size(280, 200);
        base.MouseClick += this.Panel_MouseClick;
        ((ISupportInitialize)this.closePictureBox).EndInit();
        base.ResumeLayout(false);
    }

    private bool isCollapsed;

    /// <summary>
    /// Top-left for the next radio. It starts at (4, 3) and advances during construction only.
    /// </summary>
    private Point nextLocation;

    private int collapsedHeight;

    private EventHandler<OperatorFilter> selectionChanged;

    private string selectedValue;

    private IContainer components;

    private Button expandButton;

    private ToolTip toolTip;

    private PictureBox closePictureBox;
}
