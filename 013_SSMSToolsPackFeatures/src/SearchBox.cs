/*
 * A search bar control whose three mode buttons and input box report each search request to
 * subscribers as a LoadRequestArgs holding text and a code: 1 for an operator from the
 * OperatorDropdown, 2 for typed text, 3 for clearing. Every button click passes through SelectMode
 * before selectedIndex is overwritten, so the previous mode decides whether the dropdown toggles
 * or the typed text is resent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class SearchBox :
    UserControl
{
    /// <summary>
    /// Stays null until a handler is added; each raise checks for null first, so with no subscriber
    /// nothing is reported.
    /// </summary>
    private EventHandler<LoadRequestArgs> selectedHandler;
    private OperatorDropdown operatorDropdown;
    /// <summary>
    /// -1 before any click, 0 for dateTimeButton, 1 for regexButton, 2 for clearButton, 3 after the
    /// text box loses focus.
    /// </summary>
    private int selectedIndex;
    private IContainer components;
    private ToolTip toolTip;
    private Panel topBorder;
    private Button dateTimeButton;
    private Button regexButton;
    private Button clearButton;
    private TextBox inputTextBox;
    private FlowLayoutPanel buttonPanel;
    private Panel bottomBorder;
    private Label hintTextLabel;
    private Label dateTimeLabel;
    private Label titleLabel;

    internal void AddSelectedHandler(EventHandler<LoadRequestArgs> handler)
    {
        // If another thread replaces the delegate between the read and the exchange,
        // CompareExchange returns the newer value and the loop retries with it.
        EventHandler<LoadRequestArgs> current;
        do
        {
            current = selectedHandler;
        }
        while (Interlocked.CompareExchange(ref selectedHandler, current + handler, current) != current);
    }

    internal void RemoveSelectedHandler(EventHandler<LoadRequestArgs> handler)
    {
        EventHandler<LoadRequestArgs> current;
        do
        {
            current = selectedHandler;
        }
        while (Interlocked.CompareExchange(ref selectedHandler, current - handler, current) != current);
    }

    internal SearchBox()
    {
        InitializeComponent();
        selectedIndex = -1;
        toolTip.SetToolTip(dateTimeButton, "Show dates");
        toolTip.SetToolTip(regexButton, "Search with a regular expression");
        toolTip.SetToolTip(clearButton, "Clear the filter");
        operatorDropdown = new OperatorDropdown();
        operatorDropdown.Visible = true;
        operatorDropdown.AddSelectionChanged(new EventHandler<LoadRequestArgs>(OnOperatorSelected));
        // With selectedIndex still -1 this toggles the dropdown from visible to hidden and
        // returns, so the control starts with it hidden and no event raised.
        SelectMode(dateTimeButton);
    }

    internal string GetPreviewText()
    {
        return dateTimeLabel.Text;
    }

    internal void SetPreviewText(string text)
    {
        if (text.Length > 3) {
            dateTimeLabel.Text = text;
            return;
        }
        dateTimeLabel.Text = text;
    }

    internal string GetInputText()
    {
        return inputTextBox.Text;
    }

    internal int GetSelectedIndex()
    {
        return selectedIndex;
    }

    /// <summary>
    /// The chosen operator is copied into the text box only when someone is subscribed.
    /// </summary>
    private void OnOperatorSelected(object sender, LoadRequestArgs e)
    {
        if (this.selectedHandler != null) {
            this.inputTextBox.Text = this.operatorDropdown.GetSelectedOperator();
            this.selectedHandler(sender, e);
        }
    }

    private void DateTimeButton_Click(object sender, EventArgs e)
    {
        // The dropdown is added once to the parent, not to this control, so it can be drawn
        // outside this control's bounds; SelectMode positions it in parent coordinates.
        if (this.Parent != null && this.operatorDropdown.Parent == null) {
            this.Parent.Controls.Add(this.operatorDropdown);
        }
        this.SelectMode(sender as Button);
        this.selectedIndex = 0;
    }

    private void RegexButton_Click(object sender, EventArgs e)
    {
        this.SelectMode(sender as Button);
        this.selectedIndex = 1;
    }

    private void ClearButton_Click(object sender, EventArgs e)
    {
        this.SelectMode(sender as Button);
        this.selectedIndex = 2;
    }

    private void SelectMode(Button button)
    {
        inputTextBox.ReadOnly = true;
        if (button == dateTimeButton) {
            inputTextBox.Text = operatorDropdown.GetSelectedOperator();
            inputTextBox.BackColor = Color.White;
            inputTextBox.BackColor = Color.DarkGreen;
            // The dropdown toggles only from the initial state or on a repeat click of this
            // button; coming from another mode, its visibility is left as it is and the current
            // operator is reported.
            if (selectedIndex <= 0) {
                operatorDropdown.Visible = !operatorDropdown.Visible;
                if (!operatorDropdown.Visible) {
                    return;
                }
                operatorDropdown.BringToFront();
                // Places the dropdown 47 px right of the button, level with its middle, in the
                // parent's coordinates. A button with Right 64, Bottom 64 and Height 61 gives an
                // offset of (111, 36).
                operatorDropdown.Location = new Point(Left + buttonPanel.Left + button.Right + 47, Top + buttonPanel.Top + button.Bottom - button.Height / 2 + 2);
                operatorDropdown.Focus();
            }
            OnOperatorSelected(operatorDropdown, new LoadRequestArgs(operatorDropdown.GetSelectedOperator(), 1));
            return;
        }
        if (button == regexButton) {
            operatorDropdown.Visible = false;
            inputTextBox.BackColor = Color.RoyalBlue;
            inputTextBox.ForeColor = Color.White;
            inputTextBox.ReadOnly = false;
            // After a previous regex click (1) or after the text box lost focus (3), the existing
            // text is submitted again; from any other mode the box is emptied.
            if (this.selectedIndex == 1 || this.selectedIndex == 3) {
                SubmitInput(inputTextBox);
            } else {
                inputTextBox.Text = string.Empty;
            }
            inputTextBox.Focus();
            return;
        }
        if (button == clearButton) {
            inputTextBox.ForeColor = Color.White;
            inputTextBox.BackColor = Color.DarkRed;
            inputTextBox.Text = "Clear filter";
            inputTextBox.Font = new Font(inputTextBox.Font, FontStyle.Regular);
            operatorDropdown.Visible = false;
            if (this.selectedHandler != null) {
                this.selectedHandler(this, new LoadRequestArgs("Clear filter", 3));
            }
        }
    }

    private void InputTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        TextBox textBox = sender as TextBox;
        // Enter submits; any other key resets the font to regular, so bold marks text that was
        // submitted and not edited since.
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return) {
            SubmitInput(textBox);
            return;
        }
        textBox.Font = new Font(textBox.Font.FontFamily, textBox.Font.Size, FontStyle.Regular);
    }

    /// <summary>
    /// Empty text is ignored, so no code 2 request is ever raised with an empty string.
    /// </summary>
    private void SubmitInput(TextBox textBox)
    {
        if (textBox.Text.Length > 0) {
            textBox.Font = new Font(textBox.Font.FontFamily, textBox.Font.Size, FontStyle.Bold);
            textBox.SelectionLength = 0;
            textBox.SelectionStart = textBox.Text.Length;
            if (this.selectedHandler != null) {
                this.selectedHandler(this, new LoadRequestArgs(textBox.Text, 2));
            }
        }
    }

    private void InputTextBox_Leave(object sender, EventArgs e)
    {
        this.selectedIndex = 3;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The tool tip is created on components, so Dispose releases it along with the control.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.topBorder = new System.Windows.Forms.Panel();
        this.inputTextBox = new System.Windows.Forms.TextBox();
        this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.dateTimeButton = new System.Windows.Forms.Button();
        this.regexButton = new System.Windows.Forms.Button();
        this.clearButton = new System.Windows.Forms.Button();
        this.bottomBorder = new System.Windows.Forms.Panel();
        this.hintTextLabel = new System.Windows.Forms.Label();
        this.dateTimeLabel = new System.Windows.Forms.Label();
        this.titleLabel = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        base.SuspendLayout();
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 1000;
        this.toolTip.ReshowDelay = 1000;
        this.topBorder.BackColor = System.Drawing.Color.Black;
        this.topBorder.Dock = System.Windows.Forms.DockStyle.Top;
        this.topBorder.Location = new System.Drawing.Point(0, 0);
        this.topBorder.Name = "TopBorder";
        this.topBorder.Size = new System.Drawing.Size(345, 1);
        this.topBorder.TabIndex = 3;
        this.inputTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.inputTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
        this.inputTextBox.BackColor = System.Drawing.Color.Gainsboro;
        this.inputTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.inputTextBox.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.inputTextBox.ForeColor = System.Drawing.Color.White;
        this.inputTextBox.Location = new System.Drawing.Point(41, 25);
        this.inputTextBox.Name = "inputTextBox";
        this.inputTextBox.Size = new System.Drawing.Size(346, 264);
        this.inputTextBox.TabIndex = 7;
        this.inputTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.inputTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.InputTextBox_KeyUp);
        this.inputTextBox.Leave += new System.EventHandler(this.InputTextBox_Leave);
        this.buttonPanel.Controls.Add(this.dateTimeButton);
        this.buttonPanel.Controls.Add(this.regexButton);
        this.buttonPanel.Controls.Add(this.clearButton);
        this.buttonPanel.Location = new System.Drawing.Point(13, 0);
        this.buttonPanel.Margin = new System.Windows.Forms.Padding(0);
        this.buttonPanel.Name = "flowLayoutPanel1";
        this.buttonPanel.Size = new System.Drawing.Size(97, 186);
        this.buttonPanel.TabIndex = 45;
        this.dateTimeButton.BackColor = System.Drawing.Color.White;
        this.dateTimeButton.Image = global::SSMSToolsPackFeatures.Properties.Resources.GetBitmap12();
        this.dateTimeButton.Location = new System.Drawing.Point(3, 3);
        this.dateTimeButton.Margin = new System.Windows.Forms.Padding(3, 3, 35, 3);
        this.dateTimeButton.Name = "DateTimeButton";
        this.dateTimeButton.Size = new System.Drawing.Size(61, 61);
        this.dateTimeButton.TabIndex = 1;
        this.dateTimeButton.UseVisualStyleBackColor = false;
        this.dateTimeButton.Click += new System.EventHandler(this.DateTimeButton_Click);
        this.regexButton.BackColor = System.Drawing.Color.White;
        this.regexButton.Image = global::SSMSToolsPackFeatures.Properties.Resources.GetBitmap20();
        this.regexButton.Location = new System.Drawing.Point(219, 3);
        this.regexButton.Margin = new System.Windows.Forms.Padding(3, 3, 35, 3);
        this.regexButton.Name = "RegexButton";
        this.regexButton.Size = new System.Drawing.Size(61, 61);
        this.regexButton.TabIndex = 2;
        this.regexButton.UseVisualStyleBackColor = false;
        this.regexButton.Click += new System.EventHandler(this.RegexButton_Click);
        this.clearButton.BackColor = System.Drawing.Color.White;
        this.clearButton.Image = global::SSMSToolsPackFeatures.Properties.Resources.GetBitmap19();
        this.clearButton.Location = new System.Drawing.Point(196, 3);
        this.clearButton.Margin = new System.Windows.Forms.Padding(3, 3, 35, 3);
        this.clearButton.Name = "ClearButton";
        this.clearButton.Size = new System.Drawing.Size(61, 61);
        this.clearButton.TabIndex = 3;
        this.clearButton.UseVisualStyleBackColor = false;
        this.clearButton.Click += new System.EventHandler(this.ClearButton_Click);
        this.bottomBorder.BackColor = System.Drawing.Color.Black;
        this.bottomBorder.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomBorder.Location = new System.Drawing.Point(0, 186);
        this.bottomBorder.Name = "BottomBorder";
        this.bottomBorder.Size = new System.Drawing.Size(345, 1);
        this.bottomBorder.TabIndex = 7;
        this.hintTextLabel.AutoSize = true;
        this.hintTextLabel.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.hintTextLabel.Location = new System.Drawing.Point(347, 47);
        this.hintTextLabel.Name = "hintTextLabel";
        this.hintTextLabel.Size = new System.Drawing.Size(243, 13);
        this.hintTextLabel.TabIndex = 35;
        this.hintTextLabel.Text = "search mode and hint";
        this.dateTimeLabel.BackColor = System.Drawing.Color.LightYellow;
        this.dateTimeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.dateTimeLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.dateTimeLabel.Font = new System.Drawing.Font("Segoe UI", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.dateTimeLabel.Location = new System.Drawing.Point(24, 25);
        this.dateTimeLabel.Name = "dateTimeLabel";
        this.dateTimeLabel.Size = new System.Drawing.Size(100, 264);
        this.dateTimeLabel.TabIndex = 80;
        this.dateTimeLabel.Text = "label1";
        this.dateTimeLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.titleLabel.Location = new System.Drawing.Point(237, 2);
        this.titleLabel.Name = "label1";
        this.titleLabel.Size = new System.Drawing.Size(135, 43);
        this.titleLabel.TabIndex = 47;
        this.titleLabel.Text = "Show Dates:";
        this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.Gainsboro;
        base.Controls.Add(this.dateTimeLabel);
        base.Controls.Add(this.bottomBorder);
        base.Controls.Add(this.topBorder);
        base.Controls.Add(this.buttonPanel);
        base.Controls.Add(this.inputTextBox);
        base.Controls.Add(this.titleLabel);
        base.Controls.Add(this.hintTextLabel);
        base.Name = "DateTimeControl";
        base.Size = new System.Drawing.Size(345, 107);
        this.buttonPanel.ResumeLayout(false);
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
