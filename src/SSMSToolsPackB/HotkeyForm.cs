/*
 * Lets a user pick a keyboard shortcut and shows the composed text in a read-only box, which
 * ShortCut returns. A shortcut is either a single key with up to two modifiers, or a chord of two
 * modifier-plus-key pairs. The constructor builds the controls, FillLists binds every combo box to
 * lists drawn from the Keys enumeration, and ApplyHotkey parses any incoming shortcut string into
 * selections and picks the mode. After that, every combo change and the chord radio button lead to
 * UpdateResult, which rebuilds the text from the active group's combos. SetChordMode enables one
 * group and disables the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public partial class HotkeyForm: Form
{
    /// <summary>
    /// Computed once by GetKeyNames and must be set before any GetKeyList call, which copies it
    /// into a new list.
    /// </summary>
    private List<string> keyNames;
    private IContainer components;
    private ComboBox chordSecondKeyComboBox;
    private TextBox resultTextBox;
    private ComboBox chordSecondModifierComboBox;
    private ComboBox singleFirstModifierComboBox;
    private ComboBox chordFirstKeyComboBox;
    private ComboBox singleSecondModifierComboBox;
    private ComboBox chordFirstModifierComboBox;
    private ComboBox singleKeyComboBox;
    private Label chordFirstPlusLabel;
    private RadioButton chordRadioButton;
    private Label chordCommaLabel;
    private RadioButton singleRadioButton;
    private Label chordSecondPlusLabel;
    private Label singleSecondPlusLabel;
    private Label singleFirstPlusLabel;
    private Label hintLabel;
    private Panel contentPanel;
    private Button cancelButton;
    private Button okButton;
    private Label warningLabel;
    private Panel bottomPanel;

    /// <summary>
    /// The combos must be given their DataSource lists before ApplyHotkey can select items in them.
    /// </summary>
    public HotkeyForm(string hint, string hotkey)
    { InitializeComponent();
        this.FillLists();
        this.ApplyHotkey(hint, hotkey);
    }
    /// <summary>
    /// An empty hotkey makes ApplyHotkey stop right after setting the hint, leaving the designer's
    /// default mode.
    /// </summary>
    public HotkeyForm(string hint): this(hint, "")
    {
    }
    public string ShortCut
    { get { return resultTextBox.Text; } }
    public string Hint { get { return this.hintLabel.Text; } }
    /// <summary>
    /// KeyPreview is set, so this runs even while a combo box has focus; Escape on key-up cancels
    /// and closes the dialog.
    /// </summary>
    private void OnFormKeyUp(object sender, KeyEventArgs e)
    { Keys keyCode = e.KeyCode;
        if (keyCode == Keys.Escape)
        { DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
    private void ApplyHotkey(string hint, string hotkey)
    { hintLabel.Text = hint;
        if (hotkey == "")
            return;
        // A resolved marker substring is stripped first, and the presence of a second resolved
        // marker then chooses chord parsing over single parsing.
        hotkey = hotkey.Replace(StringResolver.ResolveString(12318), "");
        if (hotkey.Contains(StringResolver.ResolveString(12316)))
        { string[] chords = hotkey.Split(',');
            if (chords.Length > 1)
            { string[] parts = chords[0].Split('+');
                chordFirstModifierComboBox.SelectedItem = parts[0];
                chordFirstKeyComboBox.SelectedItem = parts[1];
                parts = chords[1].Split('+');
                chordSecondModifierComboBox.SelectedItem = parts[0];
                chordSecondKeyComboBox.SelectedItem = parts[1];
            } else
            { string[] parts = chords[0].Split('+');
                chordFirstModifierComboBox.SelectedItem = parts[0];
                chordFirstKeyComboBox.SelectedItem = parts[1];
            }
            this.SetChordMode(true);
        } else
        { string[] parts = hotkey.Split('+');
            if (parts.Length == 1)
            { singleKeyComboBox.SelectedItem = parts[0];
            } else if (parts.Length == 2)
            { singleFirstModifierComboBox.SelectedItem = parts[0];
                singleKeyComboBox.SelectedItem = parts[1];
            } else
            { singleFirstModifierComboBox.SelectedItem = parts[0];
                singleSecondModifierComboBox.SelectedItem = parts[1];
                singleKeyComboBox.SelectedItem = parts[2];
            }
            this.SetChordMode(false);
        }
        this.UpdateResult();
    }
    private void FillLists()
    { // Get the lists of the keyboard keys.
        keyNames = this.GetKeyNames();
        // Each combo gets its own list instance, so bound combos do not share one selection
        // position. Only the single-mode lists start with an empty entry, which lets those fields
        // stay blank.
        chordFirstKeyComboBox.DataSource = this.GetKeyList(false);
        chordSecondKeyComboBox.DataSource = this.GetKeyList(false);
        singleKeyComboBox.DataSource = this.GetKeyList(true);
        chordFirstModifierComboBox.DataSource = this.GetModifierList(false);
        chordSecondModifierComboBox.DataSource = this.GetModifierList(false);
        singleFirstModifierComboBox.DataSource = this.GetModifierList(true);
        singleSecondModifierComboBox.DataSource = this.GetModifierList(true);
    }
    /// <summary>
    /// Returns digits and letters in the order Enum.GetNames yields them, followed by a fixed set
    /// of editing, navigation and keypad operator keys plus three resolved names, sorted
    /// alphabetically.
    /// </summary>
    private List<string> GetKeyNames()
    { List<string> mainKeys = new List<string>();
        List<string> otherKeys = new List<string>();
        string[] names = Enum.GetNames(typeof(Keys));
        for (int index = 0; index < names.Length; index++)
        { string name = names[index];
            int value = (int) Enum.Parse(typeof(Keys), name);
            Keys key = (Keys) value;
            if ((value >= (int) Keys.D0 && value <= (int) Keys.D9) || (value >= (int) Keys.A && value <= (int) Keys.Z))
            { mainKeys.Add(name);
                continue;
            }
            if (key == Keys.Insert || key == Keys.Delete || key == Keys.Space || key == Keys.Home || key == Keys.End
                || key == Keys.PageUp || key == Keys.PageDown || key == Keys.Multiply || key == Keys.Add || key == Keys.Subtract
                || key == Keys.Divide || key == Keys.Decimal || key == Keys.Left || key == Keys.Up || key == Keys.Right
                || key == Keys.Down || key == Keys.Back || key == Keys.Tab || key == Keys.Escape
                || name == StringResolver.ResolveString(12314) || name == StringResolver.ResolveString(12307) || name == StringResolver.ResolveString(12522))
                otherKeys.Add(name);
        }
        mainKeys.AddRange(otherKeys.OrderBy((name) => name));
        return mainKeys;
    }
    private List<string> GetKeyList(bool includeEmpty)
    { List<string> keys = new List<string>();
        if (includeEmpty)
        { keys.Add("");
        }
        keys.AddRange(keyNames);
        return keys;
    }
    private List<string> GetModifierList(bool includeEmpty)
    { // Get the list of the modifier functions.
        List<string> modifiers = new List<string>();
        if (includeEmpty)
        { modifiers.Add("");
        }
        // Holds a resolved name plus Alt and Control, preceded by an empty entry when includeEmpty
        // is true.
        modifiers.Add(StringResolver.ResolveString(12516));
        modifiers.Add(Keys.Alt.ToString());
        modifiers.Add(Keys.Control.ToString());
        return modifiers;
    }
    private void SetChordMode(bool isChord)
    { chordFirstModifierComboBox.Enabled = chordFirstKeyComboBox.Enabled = chordSecondModifierComboBox.Enabled = chordSecondKeyComboBox.Enabled = chordRadioButton.Checked = isChord;
        singleFirstModifierComboBox.Enabled = singleSecondModifierComboBox.Enabled = singleKeyComboBox.Enabled = singleRadioButton.Checked = !isChord;
    }
    private void UpdateResult()
    { bool isChord = chordRadioButton.Checked;
        if (!isChord)
        { resultTextBox.Text = singleKeyComboBox.Text;
            if (singleSecondModifierComboBox.Text != "")
                resultTextBox.Text = singleSecondModifierComboBox.Text + StringResolver.ResolveString(12543) + resultTextBox.Text;
            if (singleFirstModifierComboBox.Text != "")
                resultTextBox.Text = singleFirstModifierComboBox.Text + StringResolver.ResolveString(12543) + resultTextBox.Text;
        } else
        { resultTextBox.Text = chordFirstModifierComboBox.Text + StringResolver.ResolveString(12543) + chordFirstKeyComboBox.Text + StringResolver.ResolveString(12541) + chordSecondModifierComboBox.Text + StringResolver.ResolveString(12543) + chordSecondKeyComboBox.Text;
        }
    }
    /// <summary>
    /// In the shown code only chordRadioButton is wired here, so sender's Checked says whether
    /// chord mode is on. The handler also fires when choosing the single button clears the chord
    /// button.
    /// </summary>
    private void ModeRadioButtonCheckedChanged(object sender, EventArgs e)
    { bool isChord = (sender as RadioButton).Checked;
        this.SetChordMode(isChord);
        this.UpdateResult();
    }
    /// <summary>
    /// Each combo change handler only recomputes the result text.
    /// </summary>
    private void ChordFirstModifierChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    private void ChordFirstKeyChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    private void ChordSecondModifierChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    private void ChordSecondKeyChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    private void SingleFirstModifierChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    private void SingleSecondModifierChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    private void SingleKeyChanged(object sender, EventArgs e)
    { this.UpdateResult();
    }
    /// <summary>
    /// Disposes the designer component container, if any, before the base form's own cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    { if (disposing && components != null)
        { components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds and places every control and wires the change handlers. The chord radio button starts
    /// checked, OK and Cancel set the matching DialogResult, and Cancel is also the form's
    /// CancelButton.
    /// </summary>
    private void InitializeComponent()
    { this.chordSecondKeyComboBox = new ComboBox();
        this.resultTextBox = new TextBox();
        this.chordSecondModifierComboBox = new ComboBox();
        this.singleFirstModifierComboBox = new ComboBox();
        this.chordFirstKeyComboBox = new ComboBox();
        this.singleSecondModifierComboBox = new ComboBox();
        this.chordFirstModifierComboBox = new ComboBox();
        this.singleKeyComboBox = new ComboBox();
        this.chordFirstPlusLabel = new Label();
        this.chordRadioButton = new RadioButton();
        this.chordCommaLabel = new Label();
        this.singleRadioButton = new RadioButton();
        this.chordSecondPlusLabel = new Label();
        this.singleSecondPlusLabel = new Label();
        this.singleFirstPlusLabel = new Label();
        this.hintLabel = new Label();
        this.contentPanel = new Panel();
        this.warningLabel = new Label();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.bottomPanel = new Panel();
        this.contentPanel.SuspendLayout();
        this.SuspendLayout();
        // chordSecondKeyComboBox
        this.chordSecondKeyComboBox.BackColor = SystemColors.Control;
        this.chordSecondKeyComboBox.DropDownHeight = 200;
        this.chordSecondKeyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.chordSecondKeyComboBox.DropDownWidth = 90;
        this.chordSecondKeyComboBox.ForeColor = SystemColors.ControlText;
        this.chordSecondKeyComboBox.FormattingEnabled = true;
        this.chordSecondKeyComboBox.IntegralHeight = false;
        this.chordSecondKeyComboBox.Location = new Point(211, 34);
        this.chordSecondKeyComboBox.Margin = new Padding(2);
        this.chordSecondKeyComboBox.MaxDropDownItems = 20;
        this.chordSecondKeyComboBox.Name = StringResolver.ResolveString(12538);
        this.chordSecondKeyComboBox.Size = new Size(45, 21);
        this.chordSecondKeyComboBox.TabIndex = 4;
        this.chordSecondKeyComboBox.SelectedIndexChanged += new EventHandler(this.ChordSecondKeyChanged);
        // resultTextBox
        this.resultTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.resultTextBox.BackColor = SystemColors.Window;
        this.resultTextBox.Font = new Font(StringResolver.ResolveString(12529), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.resultTextBox.ForeColor = SystemColors.ControlText;
        this.resultTextBox.Location = new Point(12, 90);
        this.resultTextBox.Margin = new Padding(2);
        this.resultTextBox.Name = StringResolver.ResolveString(12508);
        this.resultTextBox.ReadOnly = true;
        this.resultTextBox.Size = new Size(244, 21);
        this.resultTextBox.TabIndex = 9;
        // chordSecondModifierComboBox
        this.chordSecondModifierComboBox.BackColor = SystemColors.Control;
        this.chordSecondModifierComboBox.DropDownHeight = 200;
        this.chordSecondModifierComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.chordSecondModifierComboBox.ForeColor = SystemColors.ControlText;
        this.chordSecondModifierComboBox.FormattingEnabled = true;
        this.chordSecondModifierComboBox.IntegralHeight = false;
        this.chordSecondModifierComboBox.Location = new Point(150, 34);
        this.chordSecondModifierComboBox.Margin = new Padding(2);
        this.chordSecondModifierComboBox.MaxDropDownItems = 20;
        this.chordSecondModifierComboBox.Name = StringResolver.ResolveString(12496);
        this.chordSecondModifierComboBox.Size = new Size(45, 21);
        this.chordSecondModifierComboBox.TabIndex = 3;
        this.chordSecondModifierComboBox.SelectedValueChanged += new EventHandler(this.ChordSecondModifierChanged);
        // singleFirstModifierComboBox
        this.singleFirstModifierComboBox.BackColor = SystemColors.Control;
        this.singleFirstModifierComboBox.DropDownHeight = 200;
        this.singleFirstModifierComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.singleFirstModifierComboBox.ForeColor = SystemColors.ControlText;
        this.singleFirstModifierComboBox.FormattingEnabled = true;
        this.singleFirstModifierComboBox.IntegralHeight = false;
        this.singleFirstModifierComboBox.Location = new Point(28, 61);
        this.singleFirstModifierComboBox.Margin = new Padding(2);
        this.singleFirstModifierComboBox.MaxDropDownItems = 20;
        this.singleFirstModifierComboBox.Name = StringResolver.ResolveString(12448);
        this.singleFirstModifierComboBox.Size = new Size(45, 21);
        this.singleFirstModifierComboBox.TabIndex = 6;
        this.singleFirstModifierComboBox.SelectedIndexChanged += new EventHandler(this.SingleFirstModifierChanged);
        // chordFirstKeyComboBox
        this.chordFirstKeyComboBox.BackColor = SystemColors.Control;
        this.chordFirstKeyComboBox.DropDownHeight = 200;
        this.chordFirstKeyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.chordFirstKeyComboBox.DropDownWidth = 90;
        this.chordFirstKeyComboBox.ForeColor = SystemColors.ControlText;
        this.chordFirstKeyComboBox.FormattingEnabled = true;
        this.chordFirstKeyComboBox.IntegralHeight = false;
        this.chordFirstKeyComboBox.Location = new Point(89, 34);
        this.chordFirstKeyComboBox.Margin = new Padding(2);
        this.chordFirstKeyComboBox.MaxDropDownItems = 20;
        this.chordFirstKeyComboBox.Name = StringResolver.ResolveString(12464);
        this.chordFirstKeyComboBox.Size = new Size(45, 21);
        this.chordFirstKeyComboBox.TabIndex = 2;
        this.chordFirstKeyComboBox.SelectedValueChanged += new EventHandler(this.ChordFirstKeyChanged);
        // singleSecondModifierComboBox
        this.singleSecondModifierComboBox.BackColor = SystemColors.Control;
        this.singleSecondModifierComboBox.DropDownHeight = 200;
        this.singleSecondModifierComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.singleSecondModifierComboBox.DropDownWidth = 45;
        this.singleSecondModifierComboBox.ForeColor = SystemColors.ControlText;
        this.singleSecondModifierComboBox.FormattingEnabled = true;
        this.singleSecondModifierComboBox.IntegralHeight = false;
        this.singleSecondModifierComboBox.Location = new Point(89, 61);
        this.singleSecondModifierComboBox.Margin = new Padding(2);
        this.singleSecondModifierComboBox.MaxDropDownItems = 20;
        this.singleSecondModifierComboBox.Name = StringResolver.ResolveString(12423);
        this.singleSecondModifierComboBox.Size = new Size(45, 21);
        this.singleSecondModifierComboBox.TabIndex = 7;
        this.singleSecondModifierComboBox.SelectedIndexChanged += new EventHandler(this.SingleSecondModifierChanged);
        // chordFirstModifierComboBox
        this.chordFirstModifierComboBox.DropDownHeight = 200;
        this.chordFirstModifierComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.chordFirstModifierComboBox.ForeColor = SystemColors.ControlText;
        this.chordFirstModifierComboBox.FormattingEnabled = true;
        this.chordFirstModifierComboBox.IntegralHeight = false;
        this.chordFirstModifierComboBox.Location = new Point(28, 34);
        this.chordFirstModifierComboBox.MaxDropDownItems = 20;
        this.chordFirstModifierComboBox.Name = StringResolver.ResolveString(12439);
        this.chordFirstModifierComboBox.Size = new Size(45, 21);
        this.chordFirstModifierComboBox.TabIndex = 1;
        this.chordFirstModifierComboBox.SelectedValueChanged += new EventHandler(this.ChordFirstModifierChanged);
        // singleKeyComboBox
        this.singleKeyComboBox.BackColor = SystemColors.Control;
        this.singleKeyComboBox.DropDownHeight = 200;
        this.singleKeyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.singleKeyComboBox.DropDownWidth = 90;
        this.singleKeyComboBox.ForeColor = SystemColors.ControlText;
        this.singleKeyComboBox.FormattingEnabled = true;
        this.singleKeyComboBox.IntegralHeight = false;
        this.singleKeyComboBox.Location = new Point(150, 61);
        this.singleKeyComboBox.Margin = new Padding(2);
        this.singleKeyComboBox.MaxDropDownItems = 20;
        this.singleKeyComboBox.Name = StringResolver.ResolveString(12647);
        this.singleKeyComboBox.Size = new Size(45, 21);
        this.singleKeyComboBox.TabIndex = 8;
        this.singleKeyComboBox.SelectedIndexChanged += new EventHandler(this.SingleKeyChanged);
        // chordFirstPlusLabel
        this.chordFirstPlusLabel.AutoSize = true;
        this.chordFirstPlusLabel.BackColor = SystemColors.Control;
        this.chordFirstPlusLabel.FlatStyle = FlatStyle.Flat;
        this.chordFirstPlusLabel.Font = new Font(StringResolver.ResolveString(12529), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.chordFirstPlusLabel.Location = new Point(75, 38);
        this.chordFirstPlusLabel.Margin = new Padding(2, 0, 2, 0);
        this.chordFirstPlusLabel.Name = StringResolver.ResolveString(12670);
        this.chordFirstPlusLabel.Size = new Size(14, 13);
        this.chordFirstPlusLabel.TabIndex = 89;
        this.chordFirstPlusLabel.Text = StringResolver.ResolveString(12663);
        // chordRadioButton
        this.chordRadioButton.AutoSize = true;
        this.chordRadioButton.Checked = true;
        this.chordRadioButton.Location = new Point(12, 37);
        this.chordRadioButton.Margin = new Padding(2);
        this.chordRadioButton.Name = StringResolver.ResolveString(12661);
        this.chordRadioButton.Size = new Size(14, 13);
        this.chordRadioButton.TabIndex = 0;
        this.chordRadioButton.TabStop = true;
        this.chordRadioButton.UseVisualStyleBackColor = true;
        this.chordRadioButton.CheckedChanged += new EventHandler(this.ModeRadioButtonCheckedChanged);
        // chordCommaLabel
        this.chordCommaLabel.AutoSize = true;
        this.chordCommaLabel.BackColor = SystemColors.Control;
        this.chordCommaLabel.FlatStyle = FlatStyle.Flat;
        this.chordCommaLabel.Font = new Font(StringResolver.ResolveString(12529), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.chordCommaLabel.Location = new Point(136, 38);
        this.chordCommaLabel.Margin = new Padding(2, 0, 2, 0);
        this.chordCommaLabel.Name = StringResolver.ResolveString(12621);
        this.chordCommaLabel.Size = new Size(12, 13);
        this.chordCommaLabel.TabIndex = 15;
        this.chordCommaLabel.Text = StringResolver.ResolveString(12614);
        // singleRadioButton
        this.singleRadioButton.AutoSize = true;
        this.singleRadioButton.Location = new Point(12, 64);
        this.singleRadioButton.Margin = new Padding(2);
        this.singleRadioButton.Name = StringResolver.ResolveString(12612);
        this.singleRadioButton.Size = new Size(14, 13);
        this.singleRadioButton.TabIndex = 5;
        this.singleRadioButton.UseVisualStyleBackColor = true;
        // chordSecondPlusLabel
        this.chordSecondPlusLabel.AutoSize = true;
        this.chordSecondPlusLabel.BackColor = SystemColors.Control;
        this.chordSecondPlusLabel.FlatStyle = FlatStyle.Flat;
        this.chordSecondPlusLabel.Font = new Font(StringResolver.ResolveString(12529), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.chordSecondPlusLabel.Location = new Point(197, 38);
        this.chordSecondPlusLabel.Margin = new Padding(2, 0, 2, 0);
        this.chordSecondPlusLabel.Name = StringResolver.ResolveString(12637);
        this.chordSecondPlusLabel.Size = new Size(14, 13);
        this.chordSecondPlusLabel.TabIndex = 90;
        this.chordSecondPlusLabel.Text = StringResolver.ResolveString(12663);
        // singleSecondPlusLabel
        this.singleSecondPlusLabel.AutoSize = true;
        this.singleSecondPlusLabel.BackColor = SystemColors.Control;
        this.singleSecondPlusLabel.FlatStyle = FlatStyle.Flat;
        this.singleSecondPlusLabel.Font = new Font(StringResolver.ResolveString(12529), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.singleSecondPlusLabel.Location = new Point(136, 65);
        this.singleSecondPlusLabel.Margin = new Padding(2, 0, 2, 0);
        this.singleSecondPlusLabel.Name = StringResolver.ResolveString(12630);
        this.singleSecondPlusLabel.Size = new Size(14, 13);
        this.singleSecondPlusLabel.TabIndex = 16;
        this.singleSecondPlusLabel.Text = StringResolver.ResolveString(12663);
        // singleFirstPlusLabel
        this.singleFirstPlusLabel.AutoSize = true;
        this.singleFirstPlusLabel.BackColor = SystemColors.Control;
        this.singleFirstPlusLabel.FlatStyle = FlatStyle.Flat;
        this.singleFirstPlusLabel.Font = new Font(StringResolver.ResolveString(12529), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.singleFirstPlusLabel.Location = new Point(75, 65);
        this.singleFirstPlusLabel.Margin = new Padding(2, 0, 2, 0);
        this.singleFirstPlusLabel.Name = StringResolver.ResolveString(12591);
        this.singleFirstPlusLabel.Size = new Size(14, 13);
        this.singleFirstPlusLabel.TabIndex = 17;
        this.singleFirstPlusLabel.Text = StringResolver.ResolveString(12663);
        // hintLabel
        this.hintLabel.AutoSize = true;
        this.hintLabel.Location = new Point(9, 10);
        this.hintLabel.Margin = new Padding(2, 0, 2, 0);
        this.hintLabel.Name = StringResolver.ResolveString(12584);
        this.hintLabel.Size = new Size(200, 13);
        this.hintLabel.TabIndex = 14;
        this.hintLabel.Text = StringResolver.ResolveString(12593);
        // contentPanel
        this.contentPanel.Controls.Add(this.warningLabel);
        this.contentPanel.Controls.Add(this.cancelButton);
        this.contentPanel.Controls.Add(this.okButton);
        this.contentPanel.Controls.Add(this.hintLabel);
        this.contentPanel.Controls.Add(this.singleFirstPlusLabel);
        this.contentPanel.Controls.Add(this.singleSecondPlusLabel);
        this.contentPanel.Controls.Add(this.chordSecondPlusLabel);
        this.contentPanel.Controls.Add(this.singleRadioButton);
        this.contentPanel.Controls.Add(this.chordCommaLabel);
        this.contentPanel.Controls.Add(this.chordRadioButton);
        this.contentPanel.Controls.Add(this.chordFirstPlusLabel);
        this.contentPanel.Controls.Add(this.singleKeyComboBox);
        this.contentPanel.Controls.Add(this.chordFirstModifierComboBox);
        this.contentPanel.Controls.Add(this.singleSecondModifierComboBox);
        this.contentPanel.Controls.Add(this.chordFirstKeyComboBox);
        this.contentPanel.Controls.Add(this.singleFirstModifierComboBox);
        this.contentPanel.Controls.Add(this.chordSecondModifierComboBox);
        this.contentPanel.Controls.Add(this.resultTextBox);
        this.contentPanel.Controls.Add(this.chordSecondKeyComboBox);
        this.contentPanel.Dock = DockStyle.Fill;
        this.contentPanel.Location = new Point(0, 0);
        this.contentPanel.Margin = new Padding(2);
        this.contentPanel.Name = StringResolver.ResolveString(12569);
        this.contentPanel.Size = new Size(268, 249);
        this.contentPanel.TabIndex = 19;
        // warningLabel
        this.warningLabel.BackColor = Color.White;
        this.warningLabel.BorderStyle = BorderStyle.FixedSingle;
        this.warningLabel.Font = new Font(StringResolver.ResolveString(12529), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.warningLabel.ForeColor = Color.DarkRed;
        this.warningLabel.Location = new Point(12, 118);
        this.warningLabel.Name = StringResolver.ResolveString(12562);
        this.warningLabel.Size = new Size(244, 80);
        this.warningLabel.TabIndex = 18;
        this.warningLabel.Text = StringResolver.ResolveString(12779);
        this.warningLabel.TextAlign = ContentAlignment.MiddleCenter;
        // cancelButton
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(191, 212);
        this.cancelButton.Margin = new Padding(2);
        this.cancelButton.Name = StringResolver.ResolveString(12785);
        this.cancelButton.Size = new Size(65, 23);
        this.cancelButton.TabIndex = 12;
        this.cancelButton.Text = StringResolver.ResolveString(12743);
        this.cancelButton.UseVisualStyleBackColor = true;
        // okButton
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(120, 212);
        this.okButton.Margin = new Padding(2);
        this.okButton.Name = StringResolver.ResolveString(12736);
        this.okButton.Size = new Size(65, 23);
        this.okButton.TabIndex = 10;
        this.okButton.Text = StringResolver.ResolveString(12762);
        this.okButton.UseVisualStyleBackColor = true;
        // bottomPanel
        this.bottomPanel.BackColor = Color.FromArgb(0, 122, 204);
        this.bottomPanel.Dock = DockStyle.Bottom;
        this.bottomPanel.Location = new Point(0, 244);
        this.bottomPanel.Margin = new Padding(2);
        this.bottomPanel.Name = StringResolver.ResolveString(12759);
        this.bottomPanel.Size = new Size(268, 5);
        this.bottomPanel.TabIndex = 20;
        // HotkeyForm
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(268, 249);
        this.Controls.Add(this.bottomPanel);
        this.Controls.Add(this.contentPanel);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.KeyPreview = true;
        this.Margin = new Padding(2);
        this.Name = StringResolver.ResolveString(12752);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResolver.ResolveString(12707);
        this.KeyUp += new KeyEventHandler(this.OnFormKeyUp);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
