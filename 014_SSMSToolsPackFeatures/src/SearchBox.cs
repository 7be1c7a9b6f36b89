/*
 * Hosts a small WinForms control with three mode buttons, an input box and a status label, and
 * raises one shared submit event with a text value and a numeric code. Button clicks go through
 * ActivateButton, which restyles the input box and either shows the option list, clears or submits
 * the text, or sends a fixed "format" request. The mode field records the last action, and
 * ActivateButton reads it before the click handler overwrites it, so the effect of a click depends
 * on what happened just before. Choices in the option list are copied into the input box and
 * forwarded to the same subscribers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SearchBox : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Multicast delegate behind the submit event; it is null while nothing is subscribed, and
    /// every raise checks for that first.
    /// </summary>
    private System.EventHandler<PathCountEventArgs> submitHandler;
    /// <summary>
    /// Floating list created in the constructor; it is added to the parent's controls on the first
    /// Count click, not to this control.
    /// </summary>
    private OptionListPanel optionList;
    /// <summary>
    /// Last action: -1 at start, 0 Count, 1 Clear, 2 Menu, 3 after the input box loses focus.
    /// </summary>
    private int mode;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Panel panelTop;
    private System.Windows.Forms.Button btnCount;
    private System.Windows.Forms.Button btnClear;
    private System.Windows.Forms.Button btnMenu;
    private System.Windows.Forms.TextBox txtInput;
    private System.Windows.Forms.FlowLayoutPanel flowButtons;
    private System.Windows.Forms.Panel panelBottom;
    private System.Windows.Forms.Label lblHint;
    private System.Windows.Forms.Label lblStatus;
    private System.Windows.Forms.Label lblTitle;

    /// <summary>
    /// Adds a subscriber without a lock: it combines delegates and swaps them in only if the field
    /// still holds the value just read, retrying otherwise.
    /// </summary>
    internal void AddSubmitHandler(System.EventHandler<PathCountEventArgs> handler)
    {
        System.EventHandler<PathCountEventArgs> combined;
        System.EventHandler<PathCountEventArgs> current;
        System.EventHandler<PathCountEventArgs> previous;
        current = submitHandler;
        do
        {
            previous = current;
            combined = (System.EventHandler<PathCountEventArgs>)global::System.Delegate.Combine(previous, handler);
            current = global::System.Threading.Interlocked.CompareExchange(ref submitHandler, combined, previous);
        }
        while ((object)current != (object)previous);
    }

    /// <summary>
    /// Same compare-exchange retry loop as AddSubmitHandler, but removes the handler; removing one
    /// that isn't subscribed leaves the list as it was.
    /// </summary>
    internal void RemoveSubmitHandler(System.EventHandler<PathCountEventArgs> handler)
    {
        System.EventHandler<PathCountEventArgs> remaining;
        System.EventHandler<PathCountEventArgs> current;
        System.EventHandler<PathCountEventArgs> previous;
        current = submitHandler;
        do
        {
            previous = current;
            remaining = (System.EventHandler<PathCountEventArgs>)global::System.Delegate.Remove(previous, handler);
            current = global::System.Threading.Interlocked.CompareExchange(ref submitHandler, remaining, previous);
        }
        while ((object)current != (object)previous);
    }

    internal SearchBox()
    {
        InitializeComponent();
        optionList = new OptionListPanel();
        toolTip.SetToolTip(btnCount, "Rows < 500: Perform count(*) on table to get exact number of rows as quickly as possible");
        toolTip.SetToolTip(btnClear, "Clear output");
        toolTip.SetToolTip(btnMenu, "Menu");
        optionList.Visible = true;
        optionList.AddSelectionChanged(OnOptionSelected);
        // The call below sees mode -1, so it toggles the list that was just set visible and
        // returns early with it hidden, raising nothing.
        mode = -1;
        ActivateButton(btnCount);
    }

    internal string GetStatus()
    {
        return lblStatus.Text;
    }

    internal void SetStatus(string status)
    {
        // Up to three characters are shown as given; "500" shows as is, "1234" shows "Many".
        if (status.Length > 3)
        {
            lblStatus.Text = "Many";
            return;
        }

        lblStatus.Text = status;
    }

    internal string GetInput()
    {
        return txtInput.Text;
    }

    internal int GetMode()
    {
        return mode;
    }

    private void OnOptionSelected(object sender, PathCountEventArgs e)
    {
        System.EventHandler<PathCountEventArgs> handler;
        if (submitHandler is null)
        {
            return;
        }

        // The selected value is written to the input box before the event arguments are forwarded
        // unchanged.
        txtInput.Text = optionList.GetSelectedValue();
        handler = submitHandler;
        handler(sender, e);
    }

    private void OnCountButtonClick(object sender, global::System.EventArgs e)
    {
        if (Parent != null)
        {
            // Added only once, so later clicks reuse the list already placed among the parent's
            // controls.
            if (optionList.Parent is null)
            {
                Parent.Controls.Add(optionList);
            }
        }

        // ActivateButton runs before mode is updated, so it acts on the previous mode.
        ActivateButton(sender as global::System.Windows.Forms.Button);
        mode = 0;
    }

    private void OnClearButtonClick(object sender, System.EventArgs e)
    {
        ActivateButton(sender as global::System.Windows.Forms.Button);
        mode = 1;
    }

    private void OnMenuButtonClick(object sender, System.EventArgs e)
    {
        ActivateButton(sender as global::System.Windows.Forms.Button);
        mode = 2;
    }

    /// <summary>
    /// Every button leaves the box read-only except Clear, which makes it editable.
    /// </summary>
    private void ActivateButton(global::System.Windows.Forms.Button button)
    {
        txtInput.ReadOnly = true;
        if (button == btnCount)
        {
            txtInput.Text = optionList.GetSelectedValue();
            txtInput.BackColor = global::System.Drawing.Color.DarkGreen;
            // After Clear, Menu or leaving the box (mode above 0), the list is not toggled and the
            // selected value is submitted straight away.
            if (mode <= 0)
            {
                optionList.Visible = !optionList.Visible;
                if (!optionList.Visible)
                {
                    // Hiding the list raises nothing.
                    return;
                }

                optionList.BringToFront();
                // Places the list 12 px right of the button, about half its height up, in the
                // parent's coordinates; for a 61 px button at the top of 3 that is an offset of
                // x = Right + 12, y = 64 - 30 + 2 = 36.
                optionList.Location = new global::System.Drawing.Point(checked(Left + flowButtons.Left + button.Right + 12), checked(Top + flowButtons.Top + button.Bottom - button.Height / 2 + 2));
                optionList.Focus();
            }

            // Code 1 marks a value taken from the option list.
            OnOptionSelected(optionList, new PathCountEventArgs(optionList.GetSelectedValue(), 1));
            return;
        }

        if (button == btnClear)
        {
            optionList.Visible = false;
            txtInput.BackColor = global::System.Drawing.Color.RoyalBlue;
            txtInput.ForeColor = global::System.Drawing.Color.White;
            txtInput.ReadOnly = false;
            // A second Clear click, or one made after leaving the box, submits the typed text
            // instead of erasing it.
            if (mode == 1 || mode == 3)
            {
                SubmitInput(txtInput);
            }
            else
            {
                txtInput.Text = string.Empty;
            }

            txtInput.Focus();
            return;
        }

        // A sender that isn't one of the three buttons ends here with only the read-only change
        // applied.
        if (!ReferenceEquals(button, btnMenu))
        {
            return;
        }

        txtInput.BackColor = global::System.Drawing.Color.DarkRed;
        txtInput.ForeColor = global::System.Drawing.Color.White;
        txtInput.Text = "Unformatted";
        txtInput.Font = new global::System.Drawing.Font(txtInput.Font, global::System.Drawing.FontStyle.Regular);
        optionList.Visible = false;
        if (submitHandler != null)
        {
            // Code 3 with the fixed text "format" is sent whatever the box holds.
            submitHandler(this, new PathCountEventArgs("format", 3));
        }
    }

    private void OnInputKeyUp(object sender, global::System.Windows.Forms.KeyEventArgs e)
    {
        global::System.Windows.Forms.TextBox textBox;
        textBox = sender as global::System.Windows.Forms.TextBox;
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
        {
            SubmitInput(textBox);
            return;
        }

        // Any other key drops the bold style, so bold marks text that was submitted and not edited
        // since.
        textBox.Font = new global::System.Drawing.Font(textBox.Font.FontFamily, textBox.Font.Size, global::System.Drawing.FontStyle.Regular);
    }

    private void SubmitInput(global::System.Windows.Forms.TextBox textBox)
    {
        // Empty text submits nothing; otherwise the caret moves to the end and code 2 is raised.
        if (textBox.Text.Length > 0)
        {
            textBox.Font = new global::System.Drawing.Font(textBox.Font.FontFamily, textBox.Font.Size, global::System.Drawing.FontStyle.Bold);
            textBox.SelectionLength = 0;
            textBox.SelectionStart = textBox.Text.Length;
            if (submitHandler != null)
            {
                submitHandler(this, new PathCountEventArgs(textBox.Text, 2));
            }
        }
    }

    private void OnInputLeave(object sender, global::System.EventArgs e)
    {
        // Set so the next Clear click submits rather than erases.
        mode = 3;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the child controls and wires the three click handlers and the key-up and leave
    /// handlers, with layout suspended until all properties are set.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new global::System.ComponentModel.Container();
        this.toolTip = new global::System.Windows.Forms.ToolTip(components);
        this.panelTop = new global::System.Windows.Forms.Panel();
        this.txtInput = new global::System.Windows.Forms.TextBox();
        this.flowButtons = new global::System.Windows.Forms.FlowLayoutPanel();
        this.btnCount = new global::System.Windows.Forms.Button();
        this.btnClear = new global::System.Windows.Forms.Button();
        this.btnMenu = new global::System.Windows.Forms.Button();
        this.panelBottom = new global::System.Windows.Forms.Panel();
        this.lblHint = new global::System.Windows.Forms.Label();
        this.lblStatus = new global::System.Windows.Forms.Label();
        this.lblTitle = new global::System.Windows.Forms.Label();
        this.flowButtons.SuspendLayout();
        SuspendLayout();
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 1000;
        this.toolTip.ReshowDelay = 1000;
        this.panelTop.BackColor = global::System.Drawing.Color.Black;
        this.panelTop.Dock = global::System.Windows.Forms.DockStyle.Top;
        this.panelTop.Location = new global::System.Drawing.Point(0, 0);
        this.panelTop.Name = "tbTableCountPanelTop";
        this.panelTop.Size = new global::System.Drawing.Size(345, 1);
        this.panelTop.TabIndex = 3;
        this.txtInput.AutoCompleteMode = global::System.Windows.Forms.AutoCompleteMode.Suggest;
        this.txtInput.AutoCompleteSource = global::System.Windows.Forms.AutoCompleteSource.HistoryList;
        this.txtInput.BackColor = global::System.Drawing.Color.Gainsboro;
        this.txtInput.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtInput.Font = new global::System.Drawing.Font("Lucida Console", 12.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
        this.txtInput.ForeColor = global::System.Drawing.Color.White;
        this.txtInput.Location = new global::System.Drawing.Point(41, 5);
        this.txtInput.Name = "tbTableCountText";
        this.txtInput.Size = new global::System.Drawing.Size(346, 264);
        this.txtInput.TabIndex = 7;
        this.txtInput.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
        this.txtInput.KeyUp += new global::System.Windows.Forms.KeyEventHandler(OnInputKeyUp);
        this.txtInput.Leave += new global::System.EventHandler(OnInputLeave);
        this.flowButtons.Controls.Add(btnCount);
        this.flowButtons.Controls.Add(btnClear);
        this.flowButtons.Controls.Add(btnMenu);
        this.flowButtons.Location = new global::System.Drawing.Point(13, 0);
        this.flowButtons.Margin = new global::System.Windows.Forms.Padding(0);
        this.flowButtons.Name = "flpTableCount";
        this.flowButtons.Size = new global::System.Drawing.Size(97, 186);
        this.flowButtons.TabIndex = 7;
        this.btnCount.BackColor = global::System.Drawing.Color.White;
        this.btnCount.Image = global::SSMSToolsPackFeatures.Properties.Resources.btnCalc__3_;
        this.btnCount.Location = new global::System.Drawing.Point(3, 3);
        this.btnCount.Margin = new global::System.Windows.Forms.Padding(3, 3, 35, 3);
        this.btnCount.Name = "btnTableCount";
        this.btnCount.Size = new global::System.Drawing.Size(61, 61);
        this.btnCount.TabIndex = 1;
        this.btnCount.UseVisualStyleBackColor = false;
        this.btnCount.Click += new global::System.EventHandler(OnCountButtonClick);
        this.btnClear.BackColor = global::System.Drawing.Color.White;
        this.btnClear.Image = global::SSMSToolsPackFeatures.Properties.Resources.btnClear__2_;
        this.btnClear.Location = new global::System.Drawing.Point(219, 3);
        this.btnClear.Margin = new global::System.Windows.Forms.Padding(3, 3, 35, 3);
        this.btnClear.Name = "btnTableCountClear";
        this.btnClear.Size = new global::System.Drawing.Size(61, 61);
        this.btnClear.TabIndex = 2;
        this.btnClear.UseVisualStyleBackColor = false;
        this.btnClear.Click += new global::System.EventHandler(OnClearButtonClick);
        this.btnMenu.BackColor = global::System.Drawing.Color.White;
        this.btnMenu.Image = global::SSMSToolsPackFeatures.Properties.Resources.btnTableMenu__9_;
        this.btnMenu.Location = new global::System.Drawing.Point(196, 3);
        this.btnMenu.Margin = new global::System.Windows.Forms.Padding(3, 3, 35, 3);
        this.btnMenu.Name = "btnTableCountMenu";
        this.btnMenu.Size = new global::System.Drawing.Size(61, 61);
        this.btnMenu.TabIndex = 3;
        this.btnMenu.UseVisualStyleBackColor = false;
        this.btnMenu.Click += new global::System.EventHandler(OnMenuButtonClick);
        this.panelBottom.BackColor = global::System.Drawing.Color.Black;
        this.panelBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
        this.panelBottom.Location = new global::System.Drawing.Point(0, 186);
        this.panelBottom.Name = "ptbTableCountBottomPanel";
        this.panelBottom.Size = new global::System.Drawing.Size(345, 1);
        this.panelBottom.TabIndex = 7;
        this.lblHint.AutoSize = true;
        this.lblHint.Font = new global::System.Drawing.Font("Lucida Console", 6.0F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
        this.lblHint.Location = new global::System.Drawing.Point(347, 12);
        this.lblHint.Name = "lblTableCount";
        this.lblHint.Size = new global::System.Drawing.Size(243, 13);
        this.lblHint.TabIndex = 35;
        this.lblHint.Text = "Click Clipboard button to paste selected table name here or type manually.\r\nPoint cursor over orange square to see an estimate of the number of rows.";
        this.lblStatus.BackColor = global::System.Drawing.Color.LightYellow;
        this.lblStatus.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblStatus.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
        this.lblStatus.Font = new global::System.Drawing.Font("Lucida Console", 12.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
        this.lblStatus.Location = new global::System.Drawing.Point(24, 5);
        this.lblStatus.Name = "lblTableCount";
        this.lblStatus.Size = new global::System.Drawing.Size(100, 264);
        this.lblStatus.TabIndex = 80;
        this.lblStatus.Text = "--";
        this.lblStatus.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
        this.lblTitle.Font = new global::System.Drawing.Font("Lucida Console", 18.0F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
        this.lblTitle.Location = new global::System.Drawing.Point(237, 2);
        this.lblTitle.Name = "tlbTableCount";
        this.lblTitle.Size = new global::System.Drawing.Size(135, 43);
        this.lblTitle.TabIndex = 12;
        this.lblTitle.Text = "# Rows";
        this.lblTitle.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
        AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
        BackColor = global::System.Drawing.Color.Gainsboro;
        Controls.Add(lblStatus);
        Controls.Add(panelBottom);
        Controls.Add(panelTop);
        Controls.Add(flowButtons);
        Controls.Add(txtInput);
        Controls.Add(lblTitle);
        Controls.Add(lblHint);
        Name = "tbTableCount";
        Size = new global::System.Drawing.Size(345, 107);
        flowButtons.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
