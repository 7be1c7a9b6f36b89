/*
 * Shows a text box and three buttons, and raises search requests to the subscribers of one shared
 * event, each request carrying a text and an int code. Each button handler calls HandleButton
 * first and only then stores a new code in _repeatCount, so HandleButton reads the code left by
 * the previous action: -1 at start, 0 to 2 after a click, 3 after the text box loses focus. A
 * ComparisonOperatorPanel hosted in the parent control supplies the value shown for operator
 * choices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

internal sealed class SearchBox : UserControl
{
    #region Constructors

    internal SearchBox()
    {
        InitializeComponent();

        _repeatCount = -1;
        toolTip_window.SetToolTip(_btnKeyboard, StringTable.fj(16466));
        toolTip_window.SetToolTip(_btnCopy, StringTable.fj(16505));
        toolTip_window.SetToolTip(_btnKeyboardRepeat, StringTable.fj(16423));
        _operatorPanel = new ComparisonOperatorPanel();
        _operatorPanel.Visible = true;
        _operatorPanel.AddSelectedHandler(OnOperatorSelected);
        // With _repeatCount still -1, this toggles the visible panel off and returns early, so the
        // control starts with the panel hidden and no event raised.
        HandleButton(_btnKeyboard);
    }

    #endregion

    #region Methods

    internal void AddSearchRequested(EventHandler<StringIntEventArgs> a)
    {
        _userEvents += a;
    }

    internal void RemoveSearchRequested(EventHandler<StringIntEventArgs> a)
    {
        _userEvents -= a;
    }

    internal string GetPreview()
    {
        return _lblOptions.Text;
    }

    /// <summary>
    /// A value longer than three characters is replaced by a fixed table string, so "abcd" is not
    /// shown but "abc" is; a null value throws on Length.
    /// </summary>
    internal void SetPreview(string value)
    {
        if (value.Length > 3) {
            _lblOptions.Text = StringTable.fj(16537);
        } else {
            _lblOptions.Text = value;
        }
    }

    internal string GetQuery()
    {
        return _txtKeyboardInput.Text;
    }

    /// <summary>
    /// Returns the state code of the last action (-1 to 3), not a count of matches.
    /// </summary>
    internal int GetMatchCount()
    {
        return _repeatCount;
    }

    private void OnOperatorSelected(object sender, StringIntEventArgs e)
    {
        // With no subscribers the text box is left unchanged too.
        if (_userEvents != null) {
            _txtKeyboardInput.Text = _operatorPanel.GetSelectedValue();
            _userEvents(sender, e);
        }
    }

    private void OnPreviewButtonClick(object sender, System.EventArgs e)
    {
        if (Parent != null) {
            // The panel is added to the parent rather than to this control, so it can be drawn
            // outside this control's bounds; the check stops it from being added twice.
            if (_operatorPanel.Parent == null) {
                Parent.Controls.Add(_operatorPanel);
            }
        }
        HandleButton(sender as Button);
        _repeatCount = 0;
    }

    private void OnClearButtonClick(object sender, System.EventArgs e)
    {
        HandleButton(sender as Button);
        _repeatCount = 1;
    }

    private void OnRepeatButtonClick(object sender, System.EventArgs e)
    {
        HandleButton(sender as Button);
        _repeatCount = 2;
    }

    private void HandleButton(Button button)
    {
        _txtKeyboardInput.ReadOnly = true;

        if (button == _btnKeyboard) {
            _txtKeyboardInput.Text = _operatorPanel.GetSelectedValue();
            _txtKeyboardInput.BackColor = Color.White;
            _txtKeyboardInput.BackColor = Color.DarkGreen;

            // After a previous code of -1 or 0 the panel is toggled; after any other code its
            // visibility is kept and only the selection is raised again.
            if (_repeatCount <= 0) {
                _operatorPanel.Visible = !_operatorPanel.Visible;
                if (!_operatorPanel.Visible) {
                    return;
                }
                _operatorPanel.BringToFront();
                // The panel is placed beside the button in the parent's coordinates, vertically
                // centred plus 2 pixels: a button with Bottom 66 and Height 63 gives a y offset of
                // 66 - 31 + 2 = 37.
                _operatorPanel.Location = new Point(Left + _pnlDropdown.Left + button.Right + ConstantProvider.fn(49), Top + _pnlDropdown.Top + button.Bottom - button.Height / 2 + 2);
                _operatorPanel.Focus();
            }
            OnOperatorSelected(_operatorPanel, new StringIntEventArgs(_operatorPanel.GetSelectedValue(), 1));
        } else if (button == _btnCopy) {
            _operatorPanel.Visible = false;
            _txtKeyboardInput.BackColor = Color.RoyalBlue;
            _txtKeyboardInput.ForeColor = Color.White;
            _txtKeyboardInput.ReadOnly = false;

            // Code 1 or 3 means the second button was clicked before or the text box was left, so
            // this click submits the typed text; any other previous code empties the box for new
            // input.
            if (_repeatCount == 1 || _repeatCount == 3) {
                SubmitInput(_txtKeyboardInput);
            } else {
                _txtKeyboardInput.Text = "";
            }
            _txtKeyboardInput.Focus();
        } else if (button == _btnKeyboardRepeat) {
            _txtKeyboardInput.ForeColor = Color.White;
            _txtKeyboardInput.BackColor = Color.DarkRed;
            _txtKeyboardInput.Text = StringTable.fj(16549);
            _txtKeyboardInput.Font = new Font(_txtKeyboardInput.Font, FontStyle.Regular);
            _operatorPanel.Visible = false;

            if (_userEvents != null) {
                _userEvents(this, new StringIntEventArgs(StringTable.fj(16573), 3));
            }
        }
    }

    private void OnInputKeyUp(object sender, KeyEventArgs e)
    {
        TextBox txt = sender as TextBox;

        // Enter and Return are the same key value; any other key removes the bold style that marks
        // submitted text.
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            SubmitInput(txt);
        }
        else
        {
            txt.Font = new Font(txt.Font.FontFamily, txt.Font.Size, FontStyle.Regular);
        }
    }

    private void SubmitInput(TextBox box)
    {
        // Empty text raises nothing.
        if (box.Text.Length > 0) {
            box.Font = new Font(box.Font.FontFamily, box.Font.Size, FontStyle.Bold);
            box.SelectionLength = 0;
            box.SelectionStart = box.Text.Length;

            if (_userEvents != null) {
                _userEvents(this, new StringIntEventArgs(box.Text, 2));
            }
        }
    }

    private void OnInputLeave(object sender, System.EventArgs e)
    {
        // A following click on the second button then submits the typed text instead of clearing
        // it.
        _repeatCount = 3;
    }

    #endregion

    #region Disposal

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The tooltip was created with this container, so disposing it releases the tooltip
            // too.
            if (irc != null)
                irc.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    private void InitializeComponent()
    {
        this.irc = new System.ComponentModel.Container();
        this.toolTip_window = new System.Windows.Forms.ToolTip(this.irc);
        this.OptionsComparerTool_Header = new System.Windows.Forms.Panel();
        this._txtKeyboardInput = new System.Windows.Forms.TextBox();
        this._pnlDropdown = new System.Windows.Forms.FlowLayoutPanel();
        this._btnKeyboard = new System.Windows.Forms.Button();
        this._btnCopy = new System.Windows.Forms.Button();
        this._btnKeyboardRepeat = new System.Windows.Forms.Button();
        this.OptionsComparerTool_Footer = new System.Windows.Forms.Panel();
        this._lblDropdown = new System.Windows.Forms.Label();
        this._lblOptions = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this._pnlDropdown.SuspendLayout();
        this.SuspendLayout();
        // 
        // toolTip_window
        // 
        this.toolTip_window.AutoPopDelay = ConstantProvider.fn(344);
        this.toolTip_window.InitialDelay = ConstantProvider.fn(68);
        this.toolTip_window.ReshowDelay = ConstantProvider.fn(68);
        // 
        // OptionsComparerTool_Header
        // 
        this.OptionsComparerTool_Header.BackColor = System.Drawing.Color.Black;
        this.OptionsComparerTool_Header.Dock = System.Windows.Forms.DockStyle.Top;
        this.OptionsComparerTool_Header.Location = new System.Drawing.Point(0, 0);
        this.OptionsComparerTool_Header.Name = StringTable.fj(16576);
        this.OptionsComparerTool_Header.Size = new System.Drawing.Size(ConstantProvider.fn(349), 1);
        this.OptionsComparerTool_Header.TabIndex = 3;
        // 
        // _txtKeyboardInput
        // 
        this._txtKeyboardInput.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this._txtKeyboardInput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
        this._txtKeyboardInput.BackColor = System.Drawing.Color.Gainsboro;
        this._txtKeyboardInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this._txtKeyboardInput.Font = new System.Drawing.Font(StringTable.fj(16585), ConstantProvider.fp(13), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this._txtKeyboardInput.ForeColor = System.Drawing.Color.White;
        this._txtKeyboardInput.Location = new System.Drawing.Point(ConstantProvider.fn(42), ConstantProvider.fn(22));
        this._txtKeyboardInput.Name = StringTable.fj(16612);
        this._txtKeyboardInput.Size = new System.Drawing.Size(ConstantProvider.fn(350), ConstantProvider.fn(263));
        this._txtKeyboardInput.TabIndex = 4;
        this._txtKeyboardInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this._txtKeyboardInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnInputKeyUp);
        this._txtKeyboardInput.Leave += new System.EventHandler(this.OnInputLeave);
        // 
        // _pnlDropdown
        // 
        this._pnlDropdown.Controls.Add(this._btnKeyboard);
        this._pnlDropdown.Controls.Add(this._btnCopy);
        this._pnlDropdown.Controls.Add(this._btnKeyboardRepeat);
        this._pnlDropdown.Location = new System.Drawing.Point(13, 0);
        this._pnlDropdown.Margin = new System.Windows.Forms.Padding(0);
        this._pnlDropdown.Name = StringTable.fj(16624);
        this._pnlDropdown.Size = new System.Drawing.Size(ConstantProvider.fn(99), ConstantProvider.fn(191));
        this._pnlDropdown.TabIndex = ConstantProvider.fn(46);
        // 
        // _btnKeyboard
        // 
        this._btnKeyboard.BackColor = System.Drawing.Color.White;
        this._btnKeyboard.Image = Resources.m();
        this._btnKeyboard.Location = new System.Drawing.Point(3, 3);
        this._btnKeyboard.Margin = new System.Windows.Forms.Padding(3, 3, ConstantProvider.fn(40), 3);
        this._btnKeyboard.Name = StringTable.fj(16655);
        this._btnKeyboard.Size = new System.Drawing.Size(ConstantProvider.fn(63), ConstantProvider.fn(63));
        this._btnKeyboard.TabIndex = 1;
        this._btnKeyboard.UseVisualStyleBackColor = false;
        this._btnKeyboard.Click += new System.EventHandler(this.OnPreviewButtonClick);
        // 
        // _btnCopy
        // 
        this._btnCopy.BackColor = System.Drawing.Color.White;
        this._btnCopy.Image = Resources.t();
        this._btnCopy.Location = new System.Drawing.Point(ConstantProvider.fn(225), 3);
        this._btnCopy.Margin = new System.Windows.Forms.Padding(3, 3, ConstantProvider.fn(40), 3);
        this._btnCopy.Name = StringTable.fj(16666);
        this._btnCopy.Size = new System.Drawing.Size(ConstantProvider.fn(63), ConstantProvider.fn(63));
        this._btnCopy.TabIndex = 2;
        this._btnCopy.UseVisualStyleBackColor = false;
        this._btnCopy.Click += new System.EventHandler(this.OnClearButtonClick);
        // 
        // _btnKeyboardRepeat
        // 
        this._btnKeyboardRepeat.BackColor = System.Drawing.Color.White;
        this._btnKeyboardRepeat.Image = Resources.s();
        this._btnKeyboardRepeat.Location = new System.Drawing.Point(89, 3);
        this._btnKeyboardRepeat.Margin = new System.Windows.Forms.Padding(3, 3, ConstantProvider.fn(40), 3);
        this._btnKeyboardRepeat.Name = StringTable.fj(16672);
        this._btnKeyboardRepeat.Size = new System.Drawing.Size(ConstantProvider.fn(63), ConstantProvider.fn(63));
        this._btnKeyboardRepeat.TabIndex = 3;
        this._btnKeyboardRepeat.UseVisualStyleBackColor = false;
        this._btnKeyboardRepeat.Click += new System.EventHandler(this.OnRepeatButtonClick);
        // 
        // OptionsComparerTool_Footer
        // 
        this.OptionsComparerTool_Footer.BackColor = System.Drawing.Color.Black;
        this.OptionsComparerTool_Footer.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.OptionsComparerTool_Footer.Location = new System.Drawing.Point(0, ConstantProvider.fn(191));
        this.OptionsComparerTool_Footer.Name = StringTable.fj(16701);
        this.OptionsComparerTool_Footer.Size = new System.Drawing.Size(ConstantProvider.fn(349), 1);
        this.OptionsComparerTool_Footer.TabIndex = 4;
        // 
        // _lblDropdown
        // 
        this._lblDropdown.AutoSize = true;
        this._lblDropdown.Font = new System.Drawing.Font(StringTable.fj(16585), ConstantProvider.fp(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this._lblDropdown.Location = new System.Drawing.Point(ConstantProvider.fn(351), ConstantProvider.fn(49));
        this._lblDropdown.Name = StringTable.fj(16710);
        this._lblDropdown.Size = new System.Drawing.Size(ConstantProvider.fn(244), 13);
        this._lblDropdown.TabIndex = ConstantProvider.fn(40);
        this._lblDropdown.Text = StringTable.fj(16719);
        // 
        // _lblOptions
        // 
        this._lblOptions.BackColor = System.Drawing.Color.LightYellow;
        this._lblOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this._lblOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this._lblOptions.Font = new System.Drawing.Font(StringTable.fj(16724), ConstantProvider.fp(13), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this._lblOptions.Location = new System.Drawing.Point(ConstantProvider.fn(30), ConstantProvider.fn(22));
        this._lblOptions.Name = StringTable.fj(16728);
        this._lblOptions.Size = new System.Drawing.Size(ConstantProvider.fn(102), ConstantProvider.fn(263));
        this._lblOptions.TabIndex = ConstantProvider.fn(82);
        this._lblOptions.Text = StringTable.fj(16759);
        this._lblOptions.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(44);
        // 
        // label4
        // 
        this.label4.Font = new System.Drawing.Font(StringTable.fj(16585), ConstantProvider.fp(18), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
        this.label4.Location = new System.Drawing.Point(ConstantProvider.fn(238), 2);
        this.label4.Name = StringTable.fj(16755);
        this.label4.Size = new System.Drawing.Size(ConstantProvider.fn(140), ConstantProvider.fn(44));
        this.label4.TabIndex = ConstantProvider.fn(49);
        this.label4.Text = StringTable.fj(16764);
        this.label4.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(34);
        // 
        // SearchBox
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.Gainsboro;
        this.Controls.Add(this._lblOptions);
        this.Controls.Add(this.OptionsComparerTool_Footer);
        this.Controls.Add(this.OptionsComparerTool_Header);
        this.Controls.Add(this._pnlDropdown);
        this.Controls.Add(this._txtKeyboardInput);
        this.Controls.Add(this.label4);
        this.Controls.Add(this._lblDropdown);
        this.Name = StringTable.fj(16828);
        this.Size = new System.Drawing.Size(ConstantProvider.fn(349), ConstantProvider.fn(111));
        this._pnlDropdown.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.Panel OptionsComparerTool_Header;
    private System.Windows.Forms.Button _btnKeyboard;
    private System.Windows.Forms.Button _btnCopy;
    private System.Windows.Forms.Button _btnKeyboardRepeat;
    private System.Windows.Forms.TextBox _txtKeyboardInput;
    private System.Windows.Forms.FlowLayoutPanel _pnlDropdown;
    private System.Windows.Forms.Panel OptionsComparerTool_Footer;
    private System.Windows.Forms.Label _lblDropdown;
    private System.Windows.Forms.Label _lblOptions;
    private System.Windows.Forms.Label label4;
    #endregion

    #region Fields

    /// <summary>
    /// Null while nobody is subscribed; each raise checks this first.
    /// </summary>
    private EventHandler<StringIntEventArgs> _userEvents;
    private ComparisonOperatorPanel _operatorPanel;
    private int _repeatCount;
    System.ComponentModel.IContainer irc;
    System.Windows.Forms.ToolTip toolTip_window;

    #endregion
}
