/*
 * Implements a search strip with three buttons: pick from a drop-down list, type a value, or
 * clear. Every button click goes through SelectButton, which restyles the text box and may call
 * the shared change handler with a PageRequestEventArgs holding text and a kind number:
 * SelectButton sends 1, ApplyInput sends 2, and clearing sends 3. Selections made in
 * OptionDropdown are forwarded through OnOptionSelected. The click handlers store the new mode
 * only after SelectButton returns, so SelectButton sees the previous mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

internal sealed class SearchBar : UserControl
{
	/// <summary>
	/// Adds the handler without a lock. The combined delegate is swapped in only if the field still
	/// holds the value that was read; otherwise the loop retries with the newer value, so
	/// concurrent adds are not lost.
	/// </summary>
	internal void AddChangeHandler(EventHandler<PageRequestEventArgs> handler)
	{
		EventHandler<PageRequestEventArgs> current = this.changeHandler;
		EventHandler<PageRequestEventArgs> previous;
		do
		{
			previous = current;
			EventHandler<PageRequestEventArgs> value = (EventHandler<PageRequestEventArgs>)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<EventHandler<PageRequestEventArgs>>(ref this.changeHandler, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Uses the same retry loop as AddChangeHandler with Delegate.Remove, so removing a handler
	/// that was never added leaves the field unchanged.
	/// </summary>
	internal void RemoveChangeHandler(EventHandler<PageRequestEventArgs> handler)
	{
		EventHandler<PageRequestEventArgs> current = this.changeHandler;
		EventHandler<PageRequestEventArgs> previous;
		do
		{
			previous = current;
			EventHandler<PageRequestEventArgs> value = (EventHandler<PageRequestEventArgs>)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<EventHandler<PageRequestEventArgs>>(ref this.changeHandler, value, previous);
		}
		while (current != previous);
	}

	internal SearchBar()
	{
		this.InitializeComponent();
		// The list starts visible so that the SelectButton call below takes its already-visible
		// branch and hides it. The list gets no parent here.
		this.optionDropdown = new OptionDropdown();
		this.optionDropdown.Visible = true;
		this.optionDropdown.AddSelectionChanged(new EventHandler<PageRequestEventArgs>(this.OnOptionSelected));
		this.toolTip.SetToolTip(this.dropdownButton, "Choose from the list");
		this.toolTip.SetToolTip(this.editButton, "Enter a value");
		this.toolTip.SetToolTip(this.clearButton, "Clear");
		// -1 means no button has been chosen yet, which still lets the first list click position
		// the list.
		this.mode = -1;
		this.SelectButton(this.dropdownButton);
	}

	internal string GetDisplayText()
	{
		return this.displayLabel.Text;
	}

	internal void SetDisplayText(string text)
	{
		// Text longer than three characters is replaced by a fixed placeholder, and a null
		// argument throws here.
		bool flag = text.Length > 3;
		if (flag)
		{
			this.displayLabel.Text = "千🃠👎";
		}
		else
		{
			this.displayLabel.Text = text;
		}
	}

	internal string GetInputText()
	{
		return this.inputTextBox.Text;
	}

	internal int GetMode()
	{
		return this.mode;
	}

	private void OnOptionSelected(object sender, PageRequestEventArgs e)
	{
		// The selected text is copied into the box only when a subscriber exists; with none, the
		// selection is ignored.
		bool flag = this.changeHandler != null;
		if (flag)
		{
			this.inputTextBox.Text = this.optionDropdown.GetSelectedText();
			this.changeHandler(sender, e);
		}
	}

	private void OnDropdownButtonClick(object sender, EventArgs e)
	{
		bool flag = this.Parent != null;
		if (flag)
		{
			// The list is added once, to this control's parent rather than to this control, so it
			// can sit outside this control's bounds.
			bool flag2 = this.optionDropdown.Parent == null;
			if (flag2)
			{
				this.Parent.Controls.Add(this.optionDropdown);
			}
		}
		this.SelectButton(sender as Button);
		this.mode = 0;
	}

	private void OnEditButtonClick(object sender, EventArgs e)
	{
		this.SelectButton(sender as Button);
		this.mode = 1;
	}

	private void OnClearButtonClick(object sender, EventArgs e)
	{
		this.SelectButton(sender as Button);
		this.mode = 2;
	}

	private void SelectButton(Button button)
	{
		// The mode seen here is still the previous one, because the click handlers assign it after
		// this call.
		this.inputTextBox.ReadOnly = true;
		bool flag = button == this.dropdownButton;
		if (flag)
		{
			this.inputTextBox.Text = this.optionDropdown.GetSelectedText();
			this.inputTextBox.BackColor = Color.White;
			bool visible = this.optionDropdown.Visible;
			if (visible)
			{
				// A click while the list is shown only hides it and raises no event.
				this.optionDropdown.Visible = !this.optionDropdown.Visible;
			}
			else
			{
				this.optionDropdown.Visible = true;
				this.inputTextBox.BackColor = Color.DarkGreen;
				// The list is placed only when coming from list mode or from the initial -1.
				bool flag2 = this.mode <= 0;
				if (flag2)
				{
					this.optionDropdown.BringToFront();
					// Places the list next to the button, in the parent's coordinates. For a 61-pixel
					// button at (3, 3): x offset = 64 + 3 = 67, y offset = 64 - 30 + 2 = 36.
					this.optionDropdown.Location = new Point(this.Left + this.buttonPanel.Left + button.Right + 3, this.Top + this.buttonPanel.Top + button.Bottom - button.Height / 2 + 2);
					this.optionDropdown.Focus();
				}
				this.OnOptionSelected(this.optionDropdown, new PageRequestEventArgs(this.optionDropdown.GetSelectedText(), 1));
			}
		}
		else
		{
			bool flag3 = button == this.editButton;
			if (flag3)
			{
				this.optionDropdown.Visible = false;
				this.inputTextBox.BackColor = Color.RoyalBlue;
				// Clicking the edit button while already editing first submits the current text.
				bool flag4 = this.mode == 1;
				if (flag4)
				{
					this.ApplyInput(this.inputTextBox);
				}
				this.inputTextBox.ForeColor = Color.White;
				this.inputTextBox.ReadOnly = false;
				// The typed text is kept when the previous mode is 3, which is set when the box
				// lost focus.
				bool flag5 = this.mode != 3;
				if (flag5)
				{
					this.inputTextBox.Text = "";
				}
				this.inputTextBox.Focus();
			}
			else
			{
				bool flag6 = button == this.clearButton;
				if (flag6)
				{
					this.inputTextBox.ForeColor = Color.White;
					this.inputTextBox.BackColor = Color.DarkRed;
					this.optionDropdown.Visible = false;
					this.inputTextBox.Font = new Font(this.inputTextBox.Font, FontStyle.Regular);
					this.inputTextBox.Text = "ὄ👚ᜊ";
					bool flag7 = this.changeHandler != null;
					if (flag7)
					{
						this.changeHandler(this, new PageRequestEventArgs("\">>à✑䷏ʘ", 3));
					}
				}
			}
		}
	}

	private void OnInputKeyUp(object sender, KeyEventArgs e)
	{
		TextBox textBox = sender as TextBox;
		// Enter submits the text. Any other key drops the bold font, marking the text as changed
		// since the last submit.
		bool flag = e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return;
		if (flag)
		{
			this.ApplyInput(textBox);
		}
		else
		{
			textBox.Font = new Font(textBox.Font.FontFamily, textBox.Font.Size, FontStyle.Regular);
		}
	}

	private void ApplyInput(TextBox textBox)
	{
		// Empty text is neither submitted nor restyled.
		bool flag = textBox.Text.Length > 0;
		if (flag)
		{
			textBox.Font = new Font(textBox.Font.FontFamily, textBox.Font.Size, FontStyle.Bold);
			textBox.SelectionStart = textBox.Text.Length;
			textBox.SelectionLength = 0;
			bool flag2 = this.changeHandler != null;
			if (flag2)
			{
				this.changeHandler(this, new PageRequestEventArgs(textBox.Text, 2));
			}
		}
	}

	private void OnInputLeave(object sender, EventArgs e)
	{
		// The edit branch of SelectButton reads this value to decide whether to keep the typed
		// text.
		this.mode = 3;
	}

	protected override void Dispose(bool disposing)
	{
		bool flag = disposing && this.components != null;
		if (flag)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.topLinePanel = new System.Windows.Forms.Panel();
		this.inputTextBox = new System.Windows.Forms.TextBox();
		this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
		this.dropdownButton = new System.Windows.Forms.Button();
		this.editButton = new System.Windows.Forms.Button();
		this.clearButton = new System.Windows.Forms.Button();
		this.bottomLinePanel = new System.Windows.Forms.Panel();
		this.hintLabel = new System.Windows.Forms.Label();
		this.displayLabel = new System.Windows.Forms.Label();
		this.symbolLabel = new System.Windows.Forms.Label();
		this.buttonPanel.SuspendLayout();
		base.SuspendLayout();
		this.toolTip.AutoPopDelay = 5000;
		this.toolTip.InitialDelay = 1000;
		this.toolTip.ReshowDelay = 1000;

		// topLinePanel
		this.topLinePanel.BackColor = System.Drawing.Color.Black;
		this.topLinePanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.topLinePanel.Location = new System.Drawing.Point(0, 0);
		this.topLinePanel.Name = "topLinePanel";
		this.topLinePanel.Size = new System.Drawing.Size(345, 1);
		this.topLinePanel.TabIndex = 3;
		// inputTextBox
		this.inputTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
		this.inputTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
		this.inputTextBox.BackColor = System.Drawing.Color.Gainsboro;
		this.inputTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.inputTextBox.Font = new System.Drawing.Font("Calibri", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.inputTextBox.ForeColor = System.Drawing.Color.White;
		this.inputTextBox.Location = new System.Drawing.Point(41, 25);
		this.inputTextBox.Name = "inputTextBox";
		this.inputTextBox.Size = new System.Drawing.Size(346, 264);
		this.inputTextBox.TabIndex = 7;
		this.inputTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.inputTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnInputKeyUp);
		this.inputTextBox.Leave += new System.EventHandler(this.OnInputLeave);

		// buttonPanel
		this.buttonPanel.Controls.Add(this.dropdownButton);
		this.buttonPanel.Controls.Add(this.editButton);
		this.buttonPanel.Controls.Add(this.clearButton);

		this.buttonPanel.Location = new System.Drawing.Point(31, 0);
		this.buttonPanel.Margin = new System.Windows.Forms.Padding(0);
		this.buttonPanel.Name = "buttonPanel";
		this.buttonPanel.Size = new System.Drawing.Size(97, 186);
		this.buttonPanel.TabIndex = 45;

		// dropdownButton
		this.dropdownButton.BackColor = System.Drawing.Color.White;
		this.dropdownButton.Image = global::SSMSToolsPackFeatures.Properties.Resources.LoadBitmap12();
		this.dropdownButton.Location = new System.Drawing.Point(3, 3);
		this.dropdownButton.Margin = new System.Windows.Forms.Padding(3, 3, 35, 3);
		this.dropdownButton.Name = "dropdownButton";
		this.dropdownButton.Size = new System.Drawing.Size(61, 61);
		this.dropdownButton.TabIndex = 1;
		this.dropdownButton.UseVisualStyleBackColor = false;
		this.dropdownButton.Click += new System.EventHandler(this.OnDropdownButtonClick);

		// editButton
		this.editButton.BackColor = System.Drawing.Color.White;
		this.editButton.Image = global::SSMSToolsPackFeatures.Properties.Resources.LoadBitmap20();
		this.editButton.Location = new System.Drawing.Point(219, 3);
		this.editButton.Margin = new System.Windows.Forms.Padding(3, 3, 35, 3);
		this.editButton.Name = "editButton";
		this.editButton.Size = new System.Drawing.Size(61, 61);
		this.editButton.TabIndex = 2;
		this.editButton.UseVisualStyleBackColor = false;
		this.editButton.Click += new System.EventHandler(this.OnEditButtonClick);

		// clearButton
		this.clearButton.BackColor = System.Drawing.Color.White;
		this.clearButton.Image = global::SSMSToolsPackFeatures.Properties.Resources.LoadBitmap19();
		this.clearButton.Location = new System.Drawing.Point(196, 3);
		this.clearButton.Margin = new System.Windows.Forms.Padding(3, 3, 35, 3);
		this.clearButton.Name = "clearButton";
		this.clearButton.Size = new System.Drawing.Size(61, 61);
		this.clearButton.TabIndex = 3;
		this.clearButton.UseVisualStyleBackColor = false;
		this.clearButton.Click += new System.EventHandler(this.OnClearButtonClick);

		// bottomLinePanel
		this.bottomLinePanel.BackColor = System.Drawing.Color.Black;
		this.bottomLinePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.bottomLinePanel.Location = new System.Drawing.Point(0, 186);
		this.bottomLinePanel.Name = "bottomLinePanel";
		this.bottomLinePanel.Size = new System.Drawing.Size(345, 1);
		this.bottomLinePanel.TabIndex = 7;

		// hintLabel
		this.hintLabel.AutoSize = true;
		this.hintLabel.Font = new System.Drawing.Font("Calibri", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.hintLabel.Location = new System.Drawing.Point(347, 47);
		this.hintLabel.Name = "hintLabel";
		this.hintLabel.Size = new System.Drawing.Size(243, 31);
		this.hintLabel.TabIndex = 35;
		this.hintLabel.Text = "🎬";

		// displayLabel
		this.displayLabel.BackColor = System.Drawing.Color.LightYellow;
		this.displayLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.displayLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.displayLabel.Font = new System.Drawing.Font("Calibri", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.displayLabel.Location = new System.Drawing.Point(24, 25);
		this.displayLabel.Name = "displayLabel";
		this.displayLabel.Size = new System.Drawing.Size(100, 264);
		this.displayLabel.TabIndex = 80;
		this.displayLabel.Text = "...";
		this.displayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

		// symbolLabel
		this.symbolLabel.Font = new System.Drawing.Font("Calibri", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		this.symbolLabel.Location = new System.Drawing.Point(237, 2);
		this.symbolLabel.Name = "symbolLabel";
		this.symbolLabel.Size = new System.Drawing.Size(135, 43);
		this.symbolLabel.TabIndex = 47;
		this.symbolLabel.Text = "㑤";
		this.symbolLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;

		// SearchBar
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.Color.Gainsboro;
		this.Controls.Add(this.displayLabel);
		this.Controls.Add(this.bottomLinePanel);
		this.Controls.Add(this.topLinePanel);
		this.Controls.Add(this.buttonPanel);
		this.Controls.Add(this.inputTextBox);
		this.Controls.Add(this.symbolLabel);
		this.Controls.Add(this.hintLabel);
		this.Name = "SearchBar";
		this.Size = new System.Drawing.Size(345, 107);
		this.buttonPanel.ResumeLayout(false);
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private EventHandler<PageRequestEventArgs> changeHandler;

	private OptionDropdown optionDropdown;

	/// <summary>
	/// Holds -1 before any click, 0 for list, 1 for edit, 2 for clear, and 3 after the text box
	/// loses focus.
	/// </summary>
	private int mode;

	private IContainer components;

	private ToolTip toolTip;

	private Panel topLinePanel;

	private Button dropdownButton;

	private Button editButton;

	private Button clearButton;

	private TextBox inputTextBox;

	private FlowLayoutPanel buttonPanel;

	private Panel bottomLinePanel;

	private Label hintLabel;

	private Label displayLabel;

	private Label symbolLabel;
}
