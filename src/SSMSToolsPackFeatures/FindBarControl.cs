/*
 * Hosts a bar with a text box and three mode buttons, and raises a search request carrying an
 * OperatorFilter when the user picks an option, submits text or presses the third button. Each
 * button click runs ApplyButton, which restyles the text box and reads the mode field before the
 * click handler overwrites it, so the previous mode decides whether the option panel toggles or
 * typed text is submitted. The option panel is a separate control added to this bar's parent, and
 * its selection changes flow back through OnOptionChanged into the same search event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackC10;

internal sealed class FindBarControl : UserControl
{
	internal FindBarControl()
	{
		this.InitializeComponent();
		// Mode starts at -1 so the closing ApplyButton call toggles the option panel from visible
		// to hidden and returns early, leaving results styling with no search raised.
		this.mode = -1;
		this.toolTip.SetToolTip(this.resultsButton, StringTable.fh(4124));
		this.toolTip.SetToolTip(this.sqlButton, StringTable.fh(4348));
		this.toolTip.SetToolTip(this.testButton, StringTable.fh(4297));
		this.optionPanel = new RadioOptionPanel();
		this.optionPanel.Visible = true;
		this.optionPanel.AddSelectionChanged(new EventHandler<OperatorFilter>(this.OnOptionChanged));
		this.ApplyButton(this.resultsButton);
	}

	internal void AddSearchRequested(EventHandler<OperatorFilter> handler)
	{
		this.searchRequested += handler;
	}

	internal void RemoveSearchRequested(EventHandler<OperatorFilter> handler)
	{
		this.searchRequested -= handler;
	}

	internal string GetResultText()
	{
		return this.resultLabel.Text;
	}

	internal void SetResultText(string value)
	{
		if (value.Length > 3)
		{
			this.resultLabel.Text = value;
		}
		else
		{
			this.resultLabel.Text = value;
		}
	}

	internal string GetSearchText()
	{
		return this.inputTextBox.Text;
	}

	internal int GetMatchCount()
	{
		// Returns the mode field: -1 until a button is clicked or the text box loses focus, then
		// 0, 1, 2 or 3.
		return this.mode;
	}

	private void OnOptionChanged(object sender, OperatorFilter e)
	{
		// The panel's selection is copied into the text box and the same sender and argument
		// forwarded, but only while a handler is subscribed.
		if (this.searchRequested != null)
		{
			this.inputTextBox.Text = this.optionPanel.GetSelectedValue();
			this.searchRequested(sender, e);
		}
	}

	private void OnResultsButtonClick(object sender, EventArgs e)
	{
		if (this.Parent != null)
		{
			// The panel is added to the parent once, because its location is computed in the
			// parent's coordinates.
			if (this.optionPanel.Parent == null)
			{
				this.Parent.Controls.Add(this.optionPanel);
			}
		}
		this.ApplyButton(sender as Button);
		this.mode = 0;
	}

	private void OnSqlButtonClick(object sender, EventArgs e)
	{
		this.ApplyButton(sender as Button);
		this.mode = 1;
	}

	private void OnTestButtonClick(object sender, EventArgs e)
	{
		this.ApplyButton(sender as Button);
		this.mode = 2;
	}

	/// <summary>
	/// Runs before the click handler sets mode, so mode here still holds the previous state.
	/// </summary>
	private void ApplyButton(Button button)
	{
		this.inputTextBox.ReadOnly = true;
		if (button == this.resultsButton)
		{
			this.inputTextBox.Text = this.optionPanel.GetSelectedValue();
			this.inputTextBox.BackColor = Color.DarkGreen;
			// Toggles only when the previous mode is -1 or 0, so a second results click hides the
			// panel; coming from another mode the panel stays hidden and only a search is raised.
			if (this.mode <= 0)
			{
				this.optionPanel.Visible = !this.optionPanel.Visible;
				if (!this.optionPanel.Visible)
				{
					return;
				}
				this.optionPanel.BringToFront();
				// The panel is placed 12 pixels right of the button, starting 2 pixels below its
				// vertical middle, in the parent's coordinates.
				this.optionPanel.Location = new Point(this.Left + this.buttonPanel.Left + button.Right + 12, this.Top + this.buttonPanel.Top + button.Bottom - button.Height / 2 + 2);
				this.optionPanel.Focus();
			}
			this.OnOptionChanged(this.optionPanel, new OperatorFilter(this.optionPanel.GetSelectedValue(), 1));
		}
		else if (button == this.sqlButton)
		{
			this.optionPanel.Visible = false;
			this.inputTextBox.BackColor = Color.RoyalBlue;
			this.inputTextBox.ForeColor = Color.White;
			this.inputTextBox.ReadOnly = false;
			// After a previous SQL click (1) or the text box losing focus (3) the current text is
			// submitted; coming from results or test the box is cleared instead.
			if (this.mode == 1 || this.mode == 3)
			{
				this.SubmitInput(this.inputTextBox);
			}
			else
			{
				this.inputTextBox.Text = "";
			}
			this.inputTextBox.Focus();
		}
		else if (button == this.testButton)
		{
			this.inputTextBox.Text = "\rProcessed 13 781 449 rows in 07:09.244";
			this.inputTextBox.BackColor = Color.DarkRed;
			this.inputTextBox.ForeColor = Color.White;
			this.inputTextBox.Font = new Font(this.inputTextBox.Font, FontStyle.Regular);
			this.optionPanel.Visible = false;
			if (this.searchRequested != null)
			{
				this.searchRequested(this, new OperatorFilter("Aszondjammalma :)", 3));
			}
		}
	}

	private void OnInputKeyUp(object sender, KeyEventArgs e)
	{
		TextBox textBox = sender as TextBox;
		if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
		{
			this.SubmitInput(textBox);
		}
		else
		{
			// Any key but Enter drops the bold style that marks submitted text.
			textBox.Font = new Font(textBox.Font.FontFamily, textBox.Font.Size, FontStyle.Regular);
		}
	}

	private void SubmitInput(TextBox textBox)
	{
		// Empty text raises nothing; otherwise the text is bolded, the caret moved to the end and
		// a request raised with 2 as its second argument.
		if (textBox.Text.Length > 0)
		{
			textBox.Font = new Font(textBox.Font.FontFamily, textBox.Font.Size, FontStyle.Bold);
			textBox.SelectionStart = textBox.Text.Length;
			textBox.SelectionLength = 0;
			if (this.searchRequested != null)
			{
				this.searchRequested(this, new OperatorFilter(textBox.Text, 2));
			}
		}
	}

	private void OnInputLeave(object sender, EventArgs e)
	{
		// Mode 3 makes a following SQL click submit the typed text instead of clearing it.
		this.mode = 3;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Layout stays suspended while child properties are set and is resumed only after every
	/// control is added.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		this.toolTip = new ToolTip(this.components);
		this.topLine = new Panel();
		this.inputTextBox = new TextBox();
		this.buttonPanel = new FlowLayoutPanel();
		this.resultsButton = new Button();
		this.sqlButton = new Button();
		this.testButton = new Button();
		this.bottomLine = new Panel();
		this.counterLabel = new Label();
		this.resultLabel = new Label();
		this.historyLabel = new Label();
		this.buttonPanel.SuspendLayout();
		base.SuspendLayout();
		this.toolTip.AutoPopDelay = IntConstants.fl(312);
		this.toolTip.InitialDelay = IntConstants.fl(57);
		this.toolTip.ReshowDelay = IntConstants.fl(57);
		this.topLine.BackColor = Color.Black;
		this.topLine.Dock = DockStyle.Top;
		this.topLine.Location = new Point(0, 0);
		this.topLine.Name = "TopLine";
		this.topLine.Size = new Size(IntConstants.fl(318), 1);
		this.topLine.TabIndex = 3;
		this.inputTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
		this.inputTextBox.AutoCompleteSource = (AutoCompleteSource)IntConstants.fl(19);
		this.inputTextBox.BackColor = Color.Gainsboro;
		this.inputTextBox.BorderStyle = BorderStyle.FixedSingle;
		this.inputTextBox.Font = new Font("Century Gothic", IntConstants.fn(9), FontStyle.Bold, GraphicsUnit.Point, 238);
		this.inputTextBox.ForeColor = Color.White;
		this.inputTextBox.Location = new Point(IntConstants.fl(30), 5);
		this.inputTextBox.Name = "InputArea";
		this.inputTextBox.Size = new Size(IntConstants.fl(319), IntConstants.fl(243));
		this.inputTextBox.TabIndex = IntConstants.fl(19);
		this.inputTextBox.TextAlign = HorizontalAlignment.Center;
		this.inputTextBox.KeyUp += new KeyEventHandler(this.OnInputKeyUp);
		this.inputTextBox.Leave += new EventHandler(this.OnInputLeave);
		this.buttonPanel.Controls.Add(this.resultsButton);
		this.buttonPanel.Controls.Add(this.sqlButton);
		this.buttonPanel.Controls.Add(this.testButton);
		this.buttonPanel.Location = new Point(13, 0);
		this.buttonPanel.Margin = new Padding(0);
		this.buttonPanel.Name = "ButtonPanel";
		this.buttonPanel.Size = new Size(IntConstants.fl(219), IntConstants.fl(161));
		this.buttonPanel.TabIndex = IntConstants.fl(34);
		this.resultsButton.BackColor = Color.White;
		this.resultsButton.Image = SSMSToolsPackFeatures.Properties.Resources.ResultsOutputImage();
		this.resultsButton.Location = new Point(3, 3);
		this.resultsButton.Margin = new Padding(3, 3, IntConstants.fl(25), 3);
		this.resultsButton.Name = "ResultsOutput";
		this.resultsButton.Size = new Size(IntConstants.fl(51), IntConstants.fl(51));
		this.resultsButton.TabIndex = 1;
		this.resultsButton.UseVisualStyleBackColor = false;
		this.resultsButton.Click += new EventHandler(this.OnResultsButtonClick);
		this.sqlButton.BackColor = Color.White;
		this.sqlButton.Image = SSMSToolsPackFeatures.Properties.Resources.SqlOutputImage();
		this.sqlButton.Location = new Point(IntConstants.fl(82), 3);
		this.sqlButton.Margin = new Padding(3, 3, IntConstants.fl(25), 3);
		this.sqlButton.Name = "SqlOutput";
		this.sqlButton.Size = new Size(IntConstants.fl(51), IntConstants.fl(51));
		this.sqlButton.TabIndex = 2;
		this.sqlButton.UseVisualStyleBackColor = false;
		this.sqlButton.Click += new EventHandler(this.OnSqlButtonClick);
		this.testButton.BackColor = Color.White;
		this.testButton.Image = SSMSToolsPackFeatures.Properties.Resources.TestOutputImage();
		this.testButton.Location = new Point(IntConstants.fl(165), 3);
		this.testButton.Margin = new Padding(3, 3, IntConstants.fl(25), 3);
		this.testButton.Name = "TestOutput";
		this.testButton.Size = new Size(IntConstants.fl(51), IntConstants.fl(51));
		this.testButton.TabIndex = 3;
		this.testButton.UseVisualStyleBackColor = false;
		this.testButton.Click += new EventHandler(this.OnTestButtonClick);
		this.bottomLine.BackColor = Color.Black;
		this.bottomLine.Dock = DockStyle.Bottom;
		this.bottomLine.Location = new Point(0, IntConstants.fl(161));
		this.bottomLine.Name = "BottomLine";
		this.bottomLine.Size = new Size(IntConstants.fl(318), 1);
		this.bottomLine.TabIndex = IntConstants.fl(19);
		this.counterLabel.AutoSize = true;
		this.counterLabel.Font = new Font("Century Gothic", IntConstants.fn(4), FontStyle.Regular, GraphicsUnit.Point, 238);
		this.counterLabel.Location = new Point(IntConstants.fl(320), 12);
		this.counterLabel.Name = "CharCounter";
		this.counterLabel.Size = new Size(IntConstants.fl(26), 13);
		this.counterLabel.TabIndex = IntConstants.fl(25);
		this.counterLabel.Text = "52";
		this.resultLabel.BackColor = Color.LightYellow;
		this.resultLabel.BorderStyle = BorderStyle.FixedSingle;
		this.resultLabel.FlatStyle = FlatStyle.Flat;
		this.resultLabel.Font = new Font("Consolas", IntConstants.fn(9), FontStyle.Regular, GraphicsUnit.Point, 238);
		this.resultLabel.Location = new Point(IntConstants.fl(321), 5);
		this.resultLabel.Name = "Tooltip";
		this.resultLabel.Size = new Size(IntConstants.fl(85), IntConstants.fl(243));
		this.resultLabel.TabIndex = 11;
		this.resultLabel.Text = "Tooltip";
		this.resultLabel.TextAlign = (ContentAlignment)IntConstants.fl(32);
		this.historyLabel.Font = new Font("Century Gothic", IntConstants.fn(14), FontStyle.Regular, GraphicsUnit.Point, 238);
		this.historyLabel.Location = new Point(IntConstants.fl(207), 2);
		this.historyLabel.Name = "HistoryIndicator";
		this.historyLabel.Size = new Size(IntConstants.fl(110), IntConstants.fl(32));
		this.historyLabel.TabIndex = 12;
		this.historyLabel.Text = "[1/7]";
		this.historyLabel.TextAlign = (ContentAlignment)IntConstants.fl(16);
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = Color.Gainsboro;
		this.Controls.Add(this.resultLabel);
		this.Controls.Add(this.bottomLine);
		this.Controls.Add(this.topLine);
		this.Controls.Add(this.buttonPanel);
		this.Controls.Add(this.inputTextBox);
		this.Controls.Add(this.historyLabel);
		this.Controls.Add(this.counterLabel);
		base.Name = "PureTextControl";
		base.Size = new Size(IntConstants.fl(318), IntConstants.fl(44));
		this.buttonPanel.ResumeLayout(false);
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private EventHandler<OperatorFilter> searchRequested;

	private RadioOptionPanel optionPanel;

	/// <summary>
	/// -1 initially, 0 results, 1 SQL, 2 test, 3 after the text box loses focus.
	/// </summary>
	private int mode;

	private IContainer components;

	private ToolTip toolTip;

	private Panel topLine;

	private Button resultsButton;

	private Button sqlButton;

	private Button testButton;

	private TextBox inputTextBox;

	private FlowLayoutPanel buttonPanel;

	private Panel bottomLine;

	private Label counterLabel;

	private Label resultLabel;

	private Label historyLabel;
}
