/*
 * Shows a WinForms panel with one radio button per entry in DefaultSettings.Definitions, and
 * pre-checks the entry at the index stored in EPACustomSettings. When a button becomes checked and
 * a handler is registered, it reports the chosen label and hides itself. The bottom button
 * switches between the designer height and a height that fits every radio button, and flips its
 * arrow image each time. Clicking the panel background or the close picture also hides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.SqlEPA;
using Properties = SSMSToolsPackFeatures.Properties;

internal sealed class ComparisonOperatorPanel : UserControl
{
    internal ComparisonOperatorPanel()
    {
        InitializeComponent();
        // The first radio button is placed here; each one after it is placed 30 pixels lower.
        _radioButtonPointer = new Point(16, 17);
        _expanded = true;
        // The height is read before any radio buttons are added, so it is the designer height
        // (267), which serves as the collapsed height.
        _preferredHeight = Height;
        AddRadioButtons();
        pictureBox1.Image = Properties.Resources.close;
    }

    private bool _expanded;
    private Point _radioButtonPointer;

    private int _preferredHeight;

    private EventHandler<StringIntEventArgs> _operatorComparisonPropertyChanged;

    private string _selectedComparison;
    private System.ComponentModel.IContainer components;
    private Button button1;
    private ToolTip toolTip1;
    private PictureBox pictureBox1;

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        button1 = new Button();
        toolTip1 = new ToolTip(components);
        pictureBox1 = new PictureBox();
        ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
        SuspendLayout();
        // 
        // button1
        // 
        button1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        button1.BackColor = Color.White;
        button1.FlatAppearance.BorderSize = 0;
        button1.FlatStyle = FlatStyle.Flat;
        button1.Image = (Image)Properties.Resources.DownArrow;
        button1.Location = new Point(-1, 199);
        button1.Name = "button1";
        button1.Size = new Size(347, 52);
        button1.TabIndex = 0;
        button1.TabStop = false;
        button1.TextAlign = ContentAlignment.BottomLeft;
        button1.UseVisualStyleBackColor = false;
        button1.Click += Button1_Click;
        // 
        // toolTip1
        // 
        toolTip1.AutoPopDelay = 5000;
        toolTip1.InitialDelay = 350;
        toolTip1.ReshowDelay = 100;
        // 
        // pictureBox1
        // 
        pictureBox1.Location = new Point(346, 1);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(38, 38);
        pictureBox1.TabIndex = 1;
        pictureBox1.TabStop = false;
        pictureBox1.Click += pictureBox1_Click;
        pictureBox1.MouseEnter += pictureBox1_MouseEnter;
        pictureBox1.MouseLeave += pictureBox1_MouseLeave;
        // 
        // QueryTunerAdvisorPanel
        // 
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.White;
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(button1);
        Controls.Add(pictureBox1);
        DoubleBuffered = true;
        Font = new Font("Segoe UI", 6F);
        Name = "QueryTunerAdvisorPanel";
        Size = new Size(334, 267);
        MouseClick += QueryTunerAdvisorPanel_MouseClick;
        ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
        ResumeLayout(false);
    }

    private void AddRadioButtons()
    {
        for (int i = 0; i < DefaultSettings.Definitions.Count; i++)
        {
            var st = DefaultSettings.Definitions[i];
            var radioButton = new RadioButton();
            radioButton.Name = "radio" + i.ToString();
            radioButton.Text = st.GetLabel();
            // Only the button whose index matches the stored default is checked and sets
            // _selectedComparison; if no index matches, the value stays null.
            if (i == EPACustomSettings.GetInstance().DefaultOperatorComparisonPropertyIndex)
            {
                radioButton.Checked = true;
                _selectedComparison = radioButton.Text;
            }

            toolTip1.SetToolTip(radioButton, st.GetTemplate());
            Controls.Add(radioButton);
            radioButton.Location = _radioButtonPointer;
            // After the loop, Y equals 17 plus 30 for each definition, and Button1_Click uses that
            // value to size the panel.
            _radioButtonPointer.Y += 30;
            radioButton.MouseLeave += new EventHandler(radioButton_MouseLeave);
            radioButton.MouseEnter += new EventHandler(RadioButtonOnMouseEnter);
            radioButton.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            // Sending the button to the back keeps it behind button1 and pictureBox1 wherever they
            // overlap.
            radioButton.SendToBack();
            radioButton.AutoSize = true;
        }
    }

    private void radioButton_CheckedChanged(object sender, EventArgs e)
    {
        var radioButton = sender as RadioButton;
        // CheckedChanged also fires on the button being unchecked, and the Checked test filters
        // that out; with no handler registered, the selection is not recorded at all.
        if (_operatorComparisonPropertyChanged != null && radioButton.Checked)
        {
            _selectedComparison = radioButton.Text;
            _operatorComparisonPropertyChanged?.Invoke(this,
                new StringIntEventArgs(GetSelectedValue(), 1));
            Hide();
        }
    }

    private void RadioButtonOnMouseEnter(object sender, EventArgs e)
    {
        (sender as RadioButton).BackColor = Color.Wheat;
    }

    internal void AddSelectedHandler(EventHandler<StringIntEventArgs> a)
    {
        _operatorComparisonPropertyChanged += a;
    }

    internal void RemoveSelectedHandler(EventHandler<StringIntEventArgs> a)
    {
        _operatorComparisonPropertyChanged -= a;
    }

    internal string GetSelectedValue()
    {
        return _selectedComparison;
    }

    private void SetSelectedComparison(string comparison)
    {
        _selectedComparison = comparison;
    }

    private void Button1_Click(object sender, EventArgs e)
    {
        if (_expanded)
        {
            // _expanded starts true, so the first click grows the panel to Y plus 22. For example,
            // with 8 definitions Y is 257, and 267 + 257 + 22 − 267 gives 279.
            Height += _radioButtonPointer.Y + 22 - _preferredHeight;
        }
        else
        {
            Height = _preferredHeight;
        }

        _expanded = !_expanded;
        button1.Image = RotateImage(button1.Image as Bitmap);
    }

    /// <summary>
    /// The image is turned 180 degrees about its centre, so calling this twice restores the
    /// original and the arrow alternates between up and down.
    /// </summary>
    private Bitmap RotateImage(Bitmap image)
    {
        var rotated = new Bitmap(image.Width, image.Height);
        using (var graphics = Graphics.FromImage(rotated))
        {
            graphics.TranslateTransform(image.Width / 2f, image.Height / 2f);
            graphics.RotateTransform(180f);
            graphics.TranslateTransform(-(float)image.Width / 2f, -(float)image.Height / 2f);
            graphics.DrawImage(image, new Point(0, 0));
        }

        return rotated;
    }

    protected override void Dispose(bool disposing)
    {
        // Disposing the container also disposes toolTip1, which was created with it.
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    #region mouse enter/leave/click events handlers

    private void radioButton_MouseLeave(object sender, EventArgs e)
    {
        (sender as RadioButton).BackColor = Color.White;
    }

    private void QueryTunerAdvisorPanel_MouseClick(object sender, MouseEventArgs e)
    {
        Hide();
    }


    private void pictureBox1_Click(object sender, EventArgs e)
    {
        Hide();
    }

    private void pictureBox1_MouseLeave(object sender, EventArgs e)
    {
        pictureBox1.Image = Properties.Resources.close;
    }

    private void pictureBox1_MouseEnter(object sender, EventArgs e)
    {
        pictureBox1.Image = Properties.Resources.close_hover;
    }

    #endregion
}
