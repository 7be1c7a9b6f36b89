/*
 * Lets the user build a keyboard shortcut and shows it as a read-only, backslash-joined string.
 * The shortcut is either a single key with up to two modifiers, or a two-step chord of modifier
 * plus key, twice. The constructor creates the controls, fills every combo box from one filtered
 * list of key names, then parses an incoming shortcut string into combo selections. The chord
 * radio button and every combo are wired to UpdateShortcutText, which keeps txtShortcut, and so
 * ResultText, in step with the current selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Closes with DialogResult.OK or Cancel through its buttons, the form's CancelButton or the Escape
/// handler; callers then read ResultText.
/// </summary>
public class FilterDialog : Form
{
    /// <summary>
    /// Built once by GetKeyNames in LoadComboBoxes; GetKeyList copies it for each key combo rather
    /// than handing it out directly.
    /// </summary>
    private List<string> keyNames;
    private System.ComponentModel.IContainer components;
    private ComboBox cboChordSecondKey;
    private TextBox txtShortcut;
    private ComboBox cboChordSecondModifier;
    private ComboBox cboFirstModifier;
    private ComboBox cboChordFirstKey;
    private ComboBox cboSecondModifier;
    private ComboBox cboChordFirstModifier;
    private ComboBox cboKey;
    private Label lblChordPlus1;
    private RadioButton rbChord;
    private Label lblChordComma;
    private RadioButton rbSingle;
    private Label lblChordPlus2;
    private Label lblPlus2;
    private Label lblPlus1;
    private Label lblDescription;
    private Panel pnlMain;
    private Button btnCancel;
    private Button btnOk;
    private Label lblInfo;
    private Panel pnlBottom;

    public FilterDialog(string description, string shortcut)
    {
        // The order matters: the combos need their data sources bound before
        // LoadDatabaseNameComboBox can assign SelectedItem values from the parsed shortcut.
        InitializeComponent();
        LoadComboBoxes();
        LoadDatabaseNameComboBox(description, shortcut);
    }
    public FilterDialog(string description)
        : this(description, "")
    {
    }

    public string ResultText
    {
        get
        {
            return this.txtShortcut.Text;
        }
    }
    public string Description
    {
        get
        {
            return this.lblDescription.Text;
        }
    }
    private void FilterDialog_KeyUp(object sender, KeyEventArgs e)
    {
        Keys keyCode = e.KeyCode;
        if (keyCode == Keys.Escape)
        {
            this.DialogResult = DialogResult.Cancel;
            base.Close();
        }
    }
    private void LoadDatabaseNameComboBox(string description, string shortcut)
    {
        string[] keyParts;
        this.lblDescription.Text = description;
        // An empty shortcut skips parsing entirely, leaving the combos at whatever the data
        // binding selected, and only the description and text are set.
        if (!(shortcut == ""))
        {
            shortcut = shortcut.Replace("[", "");
            if (shortcut.Contains("].["))
            {
                string[] chordParts = shortcut.Split(new char[]
                {
                    '['
                });
                if (chordParts.Length == 1)
                {
                    keyParts = chordParts[0].Split(new char[]
                    {
                        '\\'
                    });
                    this.cboChordFirstKey.SelectedItem = keyParts[1];
                    this.cboChordFirstModifier.SelectedItem = keyParts[0];
                }
                else
                {
                    keyParts = chordParts[0].Split(new char[]
                    {
                        '\\'
                    });
                    this.cboChordFirstModifier.SelectedItem = keyParts[0];
                    this.cboChordFirstKey.SelectedItem = keyParts[1];
                    keyParts = chordParts[1].Split(new char[]
                    {
                        '\\'
                    });
                    this.cboChordSecondModifier.SelectedItem = keyParts[0];
                    this.cboChordSecondKey.SelectedItem = keyParts[1];
                }
                this.SetChordMode(true);
            }
            else
            {
                // In single mode, parts are read by count. For "Shift\Alt\F5", cboFirstModifier
                // gets Shift, cboSecondModifier gets Alt and cboKey gets F5. For "Alt\F5", only
                // the first modifier and key are set. For "F5", only the key is set. Parts beyond
                // the third are ignored.
                string[] singleParts = shortcut.Split(new char[]
                {
                    '\\'
                });
                if (singleParts.Length == 1)
                {
                    this.cboKey.SelectedItem = singleParts[0];
                }
                else if (singleParts.Length == 2)
                {
                    this.cboFirstModifier.SelectedItem = singleParts[0];
                    this.cboKey.SelectedItem = singleParts[1];
                }
                else
                {
                    this.cboFirstModifier.SelectedItem = singleParts[0];
                    this.cboSecondModifier.SelectedItem = singleParts[1];
                    this.cboKey.SelectedItem = singleParts[2];
                }
                this.SetChordMode(false);
            }
        }
        // Runs on every path, so the text box is filled even when no shortcut was parsed.
        this.UpdateShortcutText();
    }
    private void LoadComboBoxes()
    {
        this.keyNames = this.GetKeyNames();
        this.cboSecondModifier.DataSource = this.GetModifierList(true);
        this.cboFirstModifier.DataSource = this.GetModifierList(true);
        this.cboChordFirstModifier.DataSource = this.GetModifierList(false);
        this.cboChordSecondKey.DataSource = this.GetKeyList(false);
        this.cboChordSecondModifier.DataSource = this.GetModifierList(false);
        this.cboChordFirstKey.DataSource = this.GetKeyList(false);
        this.cboKey.DataSource = this.GetKeyList(true);
    }
    /// <summary>
    /// Puts digits D0 to D9 and letters A to Z first, in enum order. These are followed by the
    /// navigation, editing and function keys in the allowed array, sorted by name.
    /// </summary>
    private List<string> GetKeyNames()
    {
        List<string> result = new List<string>();
        List<string> otherKeyNames = new List<string>();
        Keys[] allowedKeys = new Keys[]
        {
            Keys.Back, Keys.Tab, Keys.Escape, Keys.Space,
            Keys.PageUp, Keys.PageDown, Keys.End, Keys.Home,
            Keys.Insert, Keys.Delete,
            Keys.F1, Keys.F2, Keys.F3, Keys.F4, Keys.F5, Keys.F6,
            Keys.F7, Keys.F8, Keys.F9, Keys.F10, Keys.F11, Keys.F12
        };
        string[] names = Enum.GetNames(typeof(Keys));
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            // The range and membership checks compare by numeric value, so any enum name that
            // shares its value with an allowed key is listed as well.
            int keyValue = (int)Enum.Parse(typeof(Keys), name);
            Keys key = (Keys)keyValue;
            if ((keyValue >= (int)Keys.D0 && keyValue <= (int)Keys.D9) || (keyValue >= (int)Keys.A && keyValue <= (int)Keys.Z))
            {
                result.Add(name);
                continue;
            }
            if (Array.IndexOf(allowedKeys, key) >= 0)
            {
                otherKeyNames.Add(name);
            }
        }
        // Only the non-alphanumeric names are sorted; the digits and letters keep their enum order
        // ahead of them.
        result.AddRange(from j in otherKeyNames orderby j ascending select j);
        return result;
    }
    /// <summary>
    /// Returns a fresh list each call, so no two combos share one list object as their DataSource
    /// and therefore don't share a current position in the form's BindingContext. Only cboKey gets
    /// the leading blank entry.
    /// </summary>
    private List<string> GetKeyList(bool includeEmpty)
    {
        List<string> list = new List<string>();
        if (includeEmpty)
        {
            list.Add("");
        }
        list.AddRange(this.keyNames);
        return list;
    }
    /// <summary>
    /// The list is always "[Default]", Shift and Alt, with an optional leading blank. Only the
    /// single-mode modifiers get the blank, so they can be left out of the composed text; chord
    /// modifiers always have a value.
    /// </summary>
    private List<string> GetModifierList(bool includeEmpty)
    {
        List<string> list = new List<string>();
        if (includeEmpty)
        {
            list.Add("");
        }
        list.Add("[Default]");
        Keys modifier = Keys.Shift;
        list.Add(modifier.ToString());
        modifier = Keys.Alt;
        list.Add(modifier.ToString());
        return list;
    }
    /// <summary>
    /// Setting rbChord.Checked raises rbChord_CheckedChanged only when the value changes. That
    /// handler calls back in here with the same value, so the second pass changes nothing and the
    /// recursion stops.
    /// </summary>
    private void SetChordMode(bool chord)
    {
        this.rbChord.Checked = chord;
        this.cboChordSecondKey.Enabled = chord;
        this.cboChordFirstKey.Enabled = chord;
        this.cboChordSecondModifier.Enabled = chord;
        this.cboChordFirstModifier.Enabled = chord;
        this.rbSingle.Checked = !chord;
        this.cboKey.Enabled = !chord;
        this.cboSecondModifier.Enabled = !chord;
        this.cboFirstModifier.Enabled = !chord;
    }
    /// <summary>
    /// Chord mode always joins all four parts, for example "Shift\A\Alt\F5". Single mode drops
    /// empty modifiers: first modifier Shift, second blank and key F5 give "Shift\F5", and all
    /// three blank give "".
    /// </summary>
    private void UpdateShortcutText()
    {
        bool isChord = this.rbChord.Checked;
        string shortcutText;
        if (isChord)
        {
            shortcutText = this.cboChordFirstModifier.Text + "\\" + this.cboChordFirstKey.Text + "\\" + this.cboChordSecondModifier.Text + "\\" + this.cboChordSecondKey.Text;
        }
        else
        {
            string keys = this.cboKey.Text;
            if (this.cboSecondModifier.Text != "")
            {
                string text = this.cboSecondModifier.Text;
                keys = text + "\\" + keys;
            }
            if (this.cboFirstModifier.Text != "")
            {
                shortcutText = this.cboFirstModifier.Text + "\\" + keys;
            }
            else
            {
                shortcutText = keys;
            }
        }
        this.txtShortcut.Text = shortcutText;
    }
    /// <summary>
    /// rbSingle has no handler of its own. Because both radio buttons sit in pnlMain, choosing
    /// rbSingle unchecks rbChord, and that change lands here with Checked false.
    /// </summary>
    private void rbChord_CheckedChanged(object sender, EventArgs e)
    {
        this.SetChordMode((sender as RadioButton).Checked);
        this.UpdateShortcutText();
    }
    /// <summary>
    /// All seven combo handlers only recompute the text. Some listen to SelectedValueChanged and
    /// others to SelectedIndexChanged, and both fire when a DropDownList selection changes.
    /// </summary>
    private void cboChordFirstModifier_SelectedValueChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    private void cboChordFirstKey_SelectedValueChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    private void cboChordSecondModifier_SelectedValueChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    private void cboChordSecondKey_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    private void cboFirstModifier_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    private void cboSecondModifier_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    private void cboKey_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateShortcutText();
    }
    /// <summary>
    /// Disposes the designer's component container when present, then lets Form dispose the
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// rbChord starts checked. KeyPreview lets FilterDialog_KeyUp see Escape while a child control
    /// has focus. The OK and Cancel buttons set DialogResult themselves, which closes the modal
    /// dialog without further code.
    /// </summary>
    private void InitializeComponent()
    {
        this.cboChordSecondKey = new ComboBox();
        this.txtShortcut = new TextBox();
        this.cboChordSecondModifier = new ComboBox();
        this.cboFirstModifier = new ComboBox();
        this.cboChordFirstKey = new ComboBox();
        this.cboSecondModifier = new ComboBox();
        this.cboChordFirstModifier = new ComboBox();
        this.cboKey = new ComboBox();
        this.lblChordPlus1 = new Label();
        this.rbChord = new RadioButton();
        this.lblChordComma = new Label();
        this.rbSingle = new RadioButton();
        this.lblChordPlus2 = new Label();
        this.lblPlus2 = new Label();
        this.lblPlus1 = new Label();
        this.lblDescription = new Label();
        this.pnlMain = new Panel();
        this.lblInfo = new Label();
        this.btnCancel = new Button();
        this.btnOk = new Button();
        this.pnlBottom = new Panel();
        this.pnlMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // cboChordSecondKey
        // 
        this.cboChordSecondKey.BackColor = SystemColors.Control;
        this.cboChordSecondKey.DropDownHeight = 300;
        this.cboChordSecondKey.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboChordSecondKey.DropDownWidth = 90;
        this.cboChordSecondKey.ForeColor = SystemColors.ControlText;
        this.cboChordSecondKey.FormattingEnabled = true;
        this.cboChordSecondKey.IntegralHeight = false;
        this.cboChordSecondKey.Location = new Point(322, 35);
        this.cboChordSecondKey.Margin = new Padding(2);
        this.cboChordSecondKey.MaxDropDownItems = 20;
        this.cboChordSecondKey.Name = "cboChordSecondKey";
        this.cboChordSecondKey.Size = new Size(80, 21);
        this.cboChordSecondKey.TabIndex = 4;
        this.cboChordSecondKey.SelectedIndexChanged += new EventHandler(this.cboChordSecondKey_SelectedIndexChanged);
        // 
        // txtShortcut
        // 
        this.txtShortcut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txtShortcut.BackColor = SystemColors.Window;
        this.txtShortcut.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.txtShortcut.ForeColor = SystemColors.ControlText;
        this.txtShortcut.Location = new Point(11, 90);
        this.txtShortcut.Margin = new Padding(2);
        this.txtShortcut.Name = "txtShortcut";
        this.txtShortcut.ReadOnly = true;
        this.txtShortcut.Size = new Size(391, 21);
        this.txtShortcut.TabIndex = 9;
        // 
        // cboChordSecondModifier
        // 
        this.cboChordSecondModifier.BackColor = SystemColors.Control;
        this.cboChordSecondModifier.DropDownHeight = 300;
        this.cboChordSecondModifier.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboChordSecondModifier.ForeColor = SystemColors.ControlText;
        this.cboChordSecondModifier.FormattingEnabled = true;
        this.cboChordSecondModifier.IntegralHeight = false;
        this.cboChordSecondModifier.Location = new Point(224, 35);
        this.cboChordSecondModifier.Margin = new Padding(2);
        this.cboChordSecondModifier.MaxDropDownItems = 20;
        this.cboChordSecondModifier.Name = "cboChordSecondModifier";
        this.cboChordSecondModifier.Size = new Size(80, 21);
        this.cboChordSecondModifier.TabIndex = 3;
        this.cboChordSecondModifier.SelectedValueChanged += new EventHandler(this.cboChordSecondModifier_SelectedValueChanged);
        // 
        // cboFirstModifier
        // 
        this.cboFirstModifier.BackColor = SystemColors.Control;
        this.cboFirstModifier.DropDownHeight = 300;
        this.cboFirstModifier.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboFirstModifier.ForeColor = SystemColors.ControlText;
        this.cboFirstModifier.FormattingEnabled = true;
        this.cboFirstModifier.IntegralHeight = false;
        this.cboFirstModifier.Location = new Point(31, 62);
        this.cboFirstModifier.Margin = new Padding(2);
        this.cboFirstModifier.MaxDropDownItems = 20;
        this.cboFirstModifier.Name = "cboFirstModifier";
        this.cboFirstModifier.Size = new Size(80, 21);
        this.cboFirstModifier.TabIndex = 6;
        this.cboFirstModifier.SelectedIndexChanged += new EventHandler(this.cboFirstModifier_SelectedIndexChanged);
        // 
        // cboChordFirstKey
        // 
        this.cboChordFirstKey.BackColor = SystemColors.Control;
        this.cboChordFirstKey.DropDownHeight = 300;
        this.cboChordFirstKey.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboChordFirstKey.DropDownWidth = 90;
        this.cboChordFirstKey.ForeColor = SystemColors.ControlText;
        this.cboChordFirstKey.FormattingEnabled = true;
        this.cboChordFirstKey.IntegralHeight = false;
        this.cboChordFirstKey.Location = new Point(129, 35);
        this.cboChordFirstKey.Margin = new Padding(2);
        this.cboChordFirstKey.MaxDropDownItems = 20;
        this.cboChordFirstKey.Name = "cboChordFirstKey";
        this.cboChordFirstKey.Size = new Size(80, 21);
        this.cboChordFirstKey.TabIndex = 2;
        this.cboChordFirstKey.SelectedValueChanged += new EventHandler(this.cboChordFirstKey_SelectedValueChanged);
        // 
        // cboSecondModifier
        // 
        this.cboSecondModifier.BackColor = SystemColors.Control;
        this.cboSecondModifier.DropDownHeight = 300;
        this.cboSecondModifier.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboSecondModifier.DropDownWidth = 80;
        this.cboSecondModifier.ForeColor = SystemColors.ControlText;
        this.cboSecondModifier.FormattingEnabled = true;
        this.cboSecondModifier.IntegralHeight = false;
        this.cboSecondModifier.Location = new Point(129, 62);
        this.cboSecondModifier.Margin = new Padding(2);
        this.cboSecondModifier.MaxDropDownItems = 20;
        this.cboSecondModifier.Name = "cboSecondModifier";
        this.cboSecondModifier.Size = new Size(80, 21);
        this.cboSecondModifier.TabIndex = 7;
        this.cboSecondModifier.SelectedIndexChanged += new EventHandler(this.cboSecondModifier_SelectedIndexChanged);
        // 
        // cboChordFirstModifier
        // 
        this.cboChordFirstModifier.DropDownHeight = 300;
        this.cboChordFirstModifier.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboChordFirstModifier.ForeColor = SystemColors.ControlText;
        this.cboChordFirstModifier.FormattingEnabled = true;
        this.cboChordFirstModifier.IntegralHeight = false;
        this.cboChordFirstModifier.Location = new Point(31, 35);
        this.cboChordFirstModifier.MaxDropDownItems = 20;
        this.cboChordFirstModifier.Name = "cboChordFirstModifier";
        this.cboChordFirstModifier.Size = new Size(80, 21);
        this.cboChordFirstModifier.TabIndex = 1;
        this.cboChordFirstModifier.SelectedValueChanged += new EventHandler(this.cboChordFirstModifier_SelectedValueChanged);
        // 
        // cboKey
        // 
        this.cboKey.BackColor = SystemColors.Control;
        this.cboKey.DropDownHeight = 300;
        this.cboKey.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboKey.DropDownWidth = 90;
        this.cboKey.ForeColor = SystemColors.ControlText;
        this.cboKey.FormattingEnabled = true;
        this.cboKey.IntegralHeight = false;
        this.cboKey.Location = new Point(224, 62);
        this.cboKey.Margin = new Padding(2);
        this.cboKey.MaxDropDownItems = 20;
        this.cboKey.Name = "cboKey";
        this.cboKey.Size = new Size(80, 21);
        this.cboKey.TabIndex = 8;
        this.cboKey.SelectedIndexChanged += new EventHandler(this.cboKey_SelectedIndexChanged);
        // 
        // lblChordPlus1
        // 
        this.lblChordPlus1.AutoSize = true;
        this.lblChordPlus1.BackColor = SystemColors.Control;
        this.lblChordPlus1.FlatStyle = FlatStyle.Flat;
        this.lblChordPlus1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.lblChordPlus1.Location = new Point(113, 39);
        this.lblChordPlus1.Margin = new Padding(2, 0, 2, 0);
        this.lblChordPlus1.Name = "lblChordPlus1";
        this.lblChordPlus1.Size = new Size(14, 13);
        this.lblChordPlus1.TabIndex = 12;
        this.lblChordPlus1.Text = "+";
        // 
        // rbChord
        // 
        this.rbChord.AutoSize = true;
        this.rbChord.Checked = true;
        this.rbChord.Location = new Point(11, 39);
        this.rbChord.Margin = new Padding(2);
        this.rbChord.Name = "rbChord";
        this.rbChord.Size = new Size(14, 13);
        this.rbChord.TabIndex = 0;
        this.rbChord.TabStop = true;
        this.rbChord.UseVisualStyleBackColor = true;
        this.rbChord.CheckedChanged += new EventHandler(this.rbChord_CheckedChanged);
        // 
        // lblChordComma
        // 
        this.lblChordComma.AutoSize = true;
        this.lblChordComma.BackColor = SystemColors.Control;
        this.lblChordComma.FlatStyle = FlatStyle.Flat;
        this.lblChordComma.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.lblChordComma.Location = new Point(211, 39);
        this.lblChordComma.Margin = new Padding(2, 0, 2, 0);
        this.lblChordComma.Name = "lblChordComma";
        this.lblChordComma.Size = new Size(11, 13);
        this.lblChordComma.TabIndex = 13;
        this.lblChordComma.Text = ",";
        // 
        // rbSingle
        // 
        this.rbSingle.AutoSize = true;
        this.rbSingle.Location = new Point(11, 66);
        this.rbSingle.Margin = new Padding(2);
        this.rbSingle.Name = "rbSingle";
        this.rbSingle.Size = new Size(14, 13);
        this.rbSingle.TabIndex = 5;
        this.rbSingle.UseVisualStyleBackColor = true;
        // 
        // lblChordPlus2
        // 
        this.lblChordPlus2.AutoSize = true;
        this.lblChordPlus2.BackColor = SystemColors.Control;
        this.lblChordPlus2.FlatStyle = FlatStyle.Flat;
        this.lblChordPlus2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.lblChordPlus2.Location = new Point(306, 39);
        this.lblChordPlus2.Margin = new Padding(2, 0, 2, 0);
        this.lblChordPlus2.Name = "lblChordPlus2";
        this.lblChordPlus2.Size = new Size(14, 13);
        this.lblChordPlus2.TabIndex = 14;
        this.lblChordPlus2.Text = "+";
        // 
        // lblPlus2
        // 
        this.lblPlus2.AutoSize = true;
        this.lblPlus2.BackColor = SystemColors.Control;
        this.lblPlus2.FlatStyle = FlatStyle.Flat;
        this.lblPlus2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.lblPlus2.Location = new Point(210, 66);
        this.lblPlus2.Margin = new Padding(2, 0, 2, 0);
        this.lblPlus2.Name = "lblPlus2";
        this.lblPlus2.Size = new Size(14, 13);
        this.lblPlus2.TabIndex = 16;
        this.lblPlus2.Text = "+";
        // 
        // lblPlus1
        // 
        this.lblPlus1.AutoSize = true;
        this.lblPlus1.BackColor = SystemColors.Control;
        this.lblPlus1.FlatStyle = FlatStyle.Flat;
        this.lblPlus1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.lblPlus1.Location = new Point(113, 66);
        this.lblPlus1.Margin = new Padding(2, 0, 2, 0);
        this.lblPlus1.Name = "lblPlus1";
        this.lblPlus1.Size = new Size(14, 13);
        this.lblPlus1.TabIndex = 15;
        this.lblPlus1.Text = "+";
        // 
        // lblDescription
        // 
        this.lblDescription.AutoSize = true;
        this.lblDescription.Location = new Point(9, 10);
        this.lblDescription.Margin = new Padding(2, 0, 2, 0);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new Size(60, 13);
        this.lblDescription.TabIndex = 17;
        this.lblDescription.Text = "Description";
        // 
        // pnlMain
        // 
        this.pnlMain.Controls.Add(this.lblInfo);
        this.pnlMain.Controls.Add(this.btnCancel);
        this.pnlMain.Controls.Add(this.btnOk);
        this.pnlMain.Controls.Add(this.lblDescription);
        this.pnlMain.Controls.Add(this.lblPlus1);
        this.pnlMain.Controls.Add(this.lblPlus2);
        this.pnlMain.Controls.Add(this.lblChordPlus2);
        this.pnlMain.Controls.Add(this.rbSingle);
        this.pnlMain.Controls.Add(this.lblChordComma);
        this.pnlMain.Controls.Add(this.rbChord);
        this.pnlMain.Controls.Add(this.lblChordPlus1);
        this.pnlMain.Controls.Add(this.cboKey);
        this.pnlMain.Controls.Add(this.cboChordFirstModifier);
        this.pnlMain.Controls.Add(this.cboSecondModifier);
        this.pnlMain.Controls.Add(this.cboChordFirstKey);
        this.pnlMain.Controls.Add(this.cboFirstModifier);
        this.pnlMain.Controls.Add(this.cboChordSecondModifier);
        this.pnlMain.Controls.Add(this.txtShortcut);
        this.pnlMain.Controls.Add(this.cboChordSecondKey);
        this.pnlMain.Dock = DockStyle.Fill;
        this.pnlMain.Location = new Point(0, 0);
        this.pnlMain.Margin = new Padding(2);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new Size(413, 190);
        this.pnlMain.TabIndex = 20;
        // 
        // lblInfo
        // 
        this.lblInfo.BackColor = Color.White;
        this.lblInfo.BorderStyle = BorderStyle.FixedSingle;
        this.lblInfo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.lblInfo.ForeColor = Color.DarkRed;
        this.lblInfo.Location = new Point(11, 120);
        this.lblInfo.Name = "lblInfo";
        this.lblInfo.Size = new Size(185, 52);
        this.lblInfo.TabIndex = 18;
        this.lblInfo.Text = "Choose a single key or a key chord.";
        this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Location = new Point(327, 150);
        this.btnCancel.Margin = new Padding(2);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(75, 23);
        this.btnCancel.TabIndex = 11;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnOk
        // 
        this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnOk.DialogResult = DialogResult.OK;
        this.btnOk.Location = new Point(246, 150);
        this.btnOk.Margin = new Padding(2);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new Size(75, 23);
        this.btnOk.TabIndex = 10;
        this.btnOk.Text = "OK";
        this.btnOk.UseVisualStyleBackColor = true;
        // 
        // pnlBottom
        // 
        this.pnlBottom.BackColor = Color.FromArgb(0, 122, 204);
        this.pnlBottom.Dock = DockStyle.Bottom;
        this.pnlBottom.Location = new Point(0, 185);
        this.pnlBottom.Margin = new Padding(2);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new Size(413, 5);
        this.pnlBottom.TabIndex = 21;
        // 
        // FilterDialog
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new Size(413, 190);
        this.Controls.Add(this.pnlBottom);
        this.Controls.Add(this.pnlMain);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.KeyPreview = true;
        this.Margin = new Padding(2);
        this.Name = "FilterDialog";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Shortcut";
        this.KeyUp += new KeyEventHandler(this.FilterDialog_KeyUp);
        this.pnlMain.ResumeLayout(false);
        this.pnlMain.PerformLayout();
        this.ResumeLayout(false);
    }
}
