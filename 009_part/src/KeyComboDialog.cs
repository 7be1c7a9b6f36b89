/*
 * A Windows Forms dialog that lets the user pick a keyboard shortcut, either as a two-step chord
 * (modifier and key, then modifier and key) or as a single key with up to two optional modifiers.
 * The dialog shows the resulting text in a read-only box. The constructor first fills every
 * drop-down from one shared key-name list, then parses any existing combination string into the
 * drop-downs and picks the mode. Each selection change and each mode switch calls Build_KeyCombo,
 * which rewrites the text from whichever group is enabled. ResultText reads that text back after
 * the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


public class KeyComboDialog : Form
{
    /// <summary>
    /// Built once by Get_KeyNames and copied into every key drop-down by Get_KeyList, so all key
    /// lists share one order.
    /// </summary>
    private List<string> keyNames;
    private IContainer components;
    private ComboBox Chord2_Key_Selection;
    private TextBox TxtBox_ConnectCode;
    private ComboBox Chord2_Modifier_Selection;
    private ComboBox Single_Modifier1_Selection;
    private ComboBox Chord1_Key_Selection;
    private ComboBox Single_Modifier2_Selection;
    private ComboBox Chord1_Modifier_Selection;
    private ComboBox Single_Key_Selection;
    private Label Label_Plus1;
    private RadioButton Radio_Default;
    private Label Label_Comma;
    private RadioButton Radio_Single;
    private Label Label_Plus2;
    private Label Label_Plus3;
    private Label Label_Plus4;
    private Label Label_GetTableVariable;
    private Panel Panel_Main;
    private Button Btn_Cancel;
    private Button Btn_OK;
    private Label Label_Info;
    private Panel Panel_Bottom;

    /// <summary>
    /// The order matters here: the drop-downs need their data sources before Load_Settings can set
    /// SelectedItem on them.
    /// </summary>
    public KeyComboDialog(string caption, string existingCodeStr)
    {
        InitializeComponent();

        Load_DropDowns();

        Load_Settings(caption, existingCodeStr);
    }

    public KeyComboDialog(string caption) : this(caption, "")
    {
    }

    /// <summary>
    /// Holds whatever Build_KeyCombo last wrote, so it is only meaningful after at least one build;
    /// an empty existing string triggers no build in Load_Settings.
    /// </summary>
    public string ResultText { get { return TxtBox_ConnectCode.Text; } }

    public string PreviewText { get { return Label_GetTableVariable.Text; } }

    /// <summary>
    /// This handler is wired to the form's KeyUp event, and KeyPreview is on, so it runs whichever
    /// control has focus. Setting DialogResult before Close makes ShowDialog return Cancel.
    /// </summary>
    void OnKeyDown(object sender, KeyEventArgs e) 
    {
        Keys k = e.KeyCode;
        if ( k == Keys.Escape )   //Close using escape key
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }

    private void Load_Settings(string caption, string existingCodeStr)
    {
        Label_GetTableVariable.Text = caption;

        // With no existing code, the designer defaults stay in place: chord mode is checked and
        // each drop-down shows its first item.
        if (existingCodeStr == "")
        {
            return;
        }

        existingCodeStr = existingCodeStr.Replace(StringTable.fe(9410), "");

        // The presence of this marker selects chord mode; otherwise the whole string is read as
        // one key with optional modifiers.
        if (existingCodeStr.Contains(StringTable.fe(9436)))
        {
            string[] chords = existingCodeStr.Split((char)ConstantTable.fi(109));
            string[] keyParts = null;

            if (chords.Length == 1)
            {
                // Each chord must split into at least a modifier and a key, since index 1 is read
                // without a length check.
                keyParts = chords[0].Split((char)ConstantTable.fi(110));
                Chord1_Modifier_Selection.SelectedItem = keyParts[0];
                Chord1_Key_Selection.SelectedItem = keyParts[1];
            }
            else
            {
                keyParts = chords[0].Split((char)ConstantTable.fi(110));
                Chord1_Modifier_Selection.SelectedItem = keyParts[0];
                Chord1_Key_Selection.SelectedItem = keyParts[1];
                keyParts = chords[1].Split((char)ConstantTable.fi(110));
                Chord2_Modifier_Selection.SelectedItem = keyParts[0];
                Chord2_Key_Selection.SelectedItem = keyParts[1];
            }

            Set_Mode(true);
        }
        else
        {
            string[] keys = existingCodeStr.Split((char)ConstantTable.fi(110));

            // For example, parts [M, K] put M in the first modifier box and K in the key box.
            // Three or more parts fill both modifiers, and any parts past the third are ignored.
            if (keys.Length == 1)
            {
                Single_Key_Selection.SelectedItem = keys[0];
            }
            else if (keys.Length == 2)
            {
                Single_Modifier1_Selection.SelectedItem = keys[0];
                Single_Key_Selection.SelectedItem = keys[1];
            }
            else
            {
                Single_Modifier1_Selection.SelectedItem = keys[0];
                Single_Modifier2_Selection.SelectedItem = keys[1];
                Single_Key_Selection.SelectedItem = keys[2];
            }

            Set_Mode(false);
        }

        // This rebuilds the text once more, so it matches the final mode even when Set_Mode
        // changed no radio state and raised no event.
        Build_KeyCombo();
    }

    private void Load_DropDowns()
    {
        keyNames = Get_KeyNames();

        // Each control gets its own new list. In Windows Forms, binding one list instance to
        // several combo boxes makes them share a currency manager, so they would change selection
        // together. Only the single-mode lists get a blank entry, so those parts can be left
        // empty.
        Chord1_Key_Selection.DataSource = Get_KeyList(false);
        Chord2_Key_Selection.DataSource = Get_KeyList(false);
        Single_Key_Selection.DataSource = Get_KeyList(true);
        Chord1_Modifier_Selection.DataSource = Get_ModifierList(false);
        Chord2_Modifier_Selection.DataSource = Get_ModifierList(false);
        Single_Modifier1_Selection.DataSource = Get_ModifierList(true);
        Single_Modifier2_Selection.DataSource = Get_ModifierList(true);
    }

    /// <summary>
    /// Walks every name of the Keys enum, including aliases that share a value. Names whose values
    /// fall in two numeric ranges are added in enum order. A fixed set of other values and names is
    /// collected separately, sorted with the default string comparer and appended after them; any
    /// other key is left out.
    /// </summary>
    private List<string> Get_KeyNames()
    {
        List<string> otherKeys = new List<string>();
        string[] names = Enum.GetNames(typeof(Keys));
        List<string> result = new List<string>();

        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            int value = (int)Enum.Parse(typeof(Keys), name);
            Keys key = (Keys)value;

            if ((value >= ConstantTable.fi(81) && value <= ConstantTable.fi(111))
                || (value >= ConstantTable.fi(112) && value <= ConstantTable.fi(113)))
            {
                result.Add(name);
                // The continue keeps a name from also being added to otherKeys.
                continue;
            }

            if ((int)key == ConstantTable.fi(114) || (int)key == ConstantTable.fi(115) || (int)key == ConstantTable.fi(46)
                || (int)key == ConstantTable.fi(116) || (int)key == ConstantTable.fi(117) || (int)key == ConstantTable.fi(118)
                || (int)key == ConstantTable.fi(19) || (int)key == ConstantTable.fi(119) || (int)key == ConstantTable.fi(120)
                || (int)key == ConstantTable.fi(121) || (int)key == ConstantTable.fi(122) || (int)key == ConstantTable.fi(25)
                || (int)key == ConstantTable.fi(123) || (int)key == ConstantTable.fi(88) || (int)key == ConstantTable.fi(124)
                || (int)key == ConstantTable.fi(125) || (int)key == ConstantTable.fi(114) || (int)key == ConstantTable.fi(115)
                || (int)key == ConstantTable.fi(126) || (int)key == ConstantTable.fi(63) || key == Keys.Escape
                || name == StringTable.fe(9438) || name == StringTable.fe(9431) || name == StringTable.fe(9454))
            {
                otherKeys.Add(name);
            }
        }

        result.AddRange(otherKeys.OrderBy(k => k));
        return result;
    }

    private List<string> Get_KeyList(bool includeBlank)
    {
        List<string> keys = new List<string>();
        if (includeBlank)
        {
            keys.Add("");
        }
        keys.AddRange(keyNames);
        return keys;
    }

    /// <summary>
    /// The list holds an optional blank, then one fixed string, then two Keys values turned into
    /// their enum names by ToString.
    /// </summary>
    private List<string> Get_ModifierList(bool includeBlank)
    {
        List<string> modifiers = new List<string>();
        if (includeBlank)
        {
            modifiers.Add("");
        }
        modifiers.Add(StringTable.fe(9444));
        modifiers.Add(((Keys)ConstantTable.fi(127)).ToString());
        modifiers.Add(((Keys)ConstantTable.fi(128)).ToString());
        return modifiers;
    }

    /// <summary>
    /// Exactly one group is enabled at a time. Changing Radio_Default.Checked raises
    /// CheckedChanged, which calls Set_Mode again; that re-entry stops because the values already
    /// match.
    /// </summary>
    private void Set_Mode(bool chord)
    {
        Radio_Default.Checked = chord;
        Chord2_Key_Selection.Enabled = chord;
        Chord1_Key_Selection.Enabled = chord;
        Chord2_Modifier_Selection.Enabled = chord;
        Chord1_Modifier_Selection.Enabled = chord;

        Radio_Single.Checked = !chord;
        Single_Key_Selection.Enabled = !chord;
        Single_Modifier2_Selection.Enabled = !chord;
        Single_Modifier1_Selection.Enabled = !chord;
    }

    /// <summary>
    /// In chord mode, all four drop-downs are always joined, as M1, separator, K1, chord separator,
    /// M2, separator, K2. In single mode, modifiers are prepended only when non-empty, Modifier2
    /// first, so Modifier1 ends up leftmost. For example, M1 "a", M2 blank and key "K" give "a" +
    /// separator + "K".
    /// </summary>
    private void Build_KeyCombo()
    {
        if (Radio_Default.Checked)
        {
            TxtBox_ConnectCode.Text = Chord1_Modifier_Selection.Text + StringTable.fe(9443) + Chord1_Key_Selection.Text
                + StringTable.fe(9469) + Chord2_Modifier_Selection.Text + StringTable.fe(9443) + Chord2_Key_Selection.Text;
            return;
        }

        string combo = Single_Key_Selection.Text;
        if (Single_Modifier2_Selection.Text != "")
        {
            combo = Single_Modifier2_Selection.Text + StringTable.fe(9443) + combo;
        }
        if (Single_Modifier1_Selection.Text != "")
        {
            combo = Single_Modifier1_Selection.Text + StringTable.fe(9443) + combo;
        }
        TxtBox_ConnectCode.Text = combo;
    }

    /// <summary>
    /// Only Radio_Default is wired. Because both radios share a container, checking Radio_Single
    /// unchecks Radio_Default and so still reaches this handler.
    /// </summary>
    private void Radio_Default_CheckedChanged(object sender, EventArgs e)
    {
        Set_Mode((sender as RadioButton).Checked);
        Build_KeyCombo();
    }

    /// <summary>
    /// The chord handlers are attached to SelectedValueChanged and the single-mode ones to
    /// SelectedIndexChanged; all of them only rebuild the text.
    /// </summary>
    private void Chord1_Modifier_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    private void Chord1_Key_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    private void Chord2_Modifier_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    private void Chord2_Key_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    private void Single_Modifier1_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    private void Single_Modifier2_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    private void Single_Key_Changed(object sender, EventArgs e)
    {
        Build_KeyCombo();
    }

    /// <summary>
    /// base.Dispose releases the form together with its child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates, lays out and wires the controls. Radio_Default starts checked, so the dialog opens
    /// in chord mode. The OK and Cancel buttons carry DialogResult values, so clicking either
    /// closes a modal dialog with that result, and CancelButton maps Escape to Btn_Cancel as well.
    /// Layout stays suspended until every property is set.
    /// </summary>
    private void InitializeComponent()
    {
        Chord2_Key_Selection = new ComboBox();
        TxtBox_ConnectCode = new TextBox();
        Chord2_Modifier_Selection = new ComboBox();
        Single_Modifier1_Selection = new ComboBox();
        Chord1_Key_Selection = new ComboBox();
        Single_Modifier2_Selection = new ComboBox();
        Chord1_Modifier_Selection = new ComboBox();
        Single_Key_Selection = new ComboBox();
        Label_Plus1 = new Label();
        Radio_Default = new RadioButton();
        Label_Comma = new Label();
        Radio_Single = new RadioButton();
        Label_Plus2 = new Label();
        Label_Plus3 = new Label();
        Label_Plus4 = new Label();
        Label_GetTableVariable = new Label();
        Panel_Main = new Panel();
        Label_Info = new Label();
        Btn_Cancel = new Button();
        Btn_OK = new Button();
        Panel_Bottom = new Panel();
        Panel_Main.SuspendLayout();
        SuspendLayout();
        // 
        // Chord2_Key_Selection
        // 
        Chord2_Key_Selection.BackColor = SystemColors.Control;
        Chord2_Key_Selection.DropDownHeight = ConstantTable.fi(129);
        Chord2_Key_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Chord2_Key_Selection.DropDownWidth = ConstantTable.fi(111);
        Chord2_Key_Selection.ForeColor = SystemColors.ControlText;
        Chord2_Key_Selection.FormattingEnabled = true;
        Chord2_Key_Selection.IntegralHeight = false;
        Chord2_Key_Selection.Location = new Point(ConstantTable.fi(130), ConstantTable.fi(122));
        Chord2_Key_Selection.Margin = new Padding(2);
        Chord2_Key_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Chord2_Key_Selection.Name = StringTable.fe(9470);
        Chord2_Key_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Chord2_Key_Selection.TabIndex = 4;
        Chord2_Key_Selection.SelectedIndexChanged += new EventHandler(Chord2_Key_Changed);
        // 
        // TxtBox_ConnectCode
        // 
        TxtBox_ConnectCode.Anchor = (AnchorStyles)ConstantTable.fi(9);
        TxtBox_ConnectCode.BackColor = SystemColors.Window;
        TxtBox_ConnectCode.Font = new Font(StringTable.fe(9457), ConstantTable.fk(4), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        TxtBox_ConnectCode.ForeColor = SystemColors.ControlText;
        TxtBox_ConnectCode.Location = new Point(11, ConstantTable.fi(111));
        TxtBox_ConnectCode.Margin = new Padding(2);
        TxtBox_ConnectCode.Name = StringTable.fe(9372);
        TxtBox_ConnectCode.ReadOnly = true;
        TxtBox_ConnectCode.Size = new Size(ConstantTable.fi(132), ConstantTable.fi(13));
        TxtBox_ConnectCode.TabIndex = ConstantTable.fi(63);
        // 
        // Chord2_Modifier_Selection
        // 
        Chord2_Modifier_Selection.BackColor = SystemColors.Control;
        Chord2_Modifier_Selection.DropDownHeight = ConstantTable.fi(129);
        Chord2_Modifier_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Chord2_Modifier_Selection.ForeColor = SystemColors.ControlText;
        Chord2_Modifier_Selection.FormattingEnabled = true;
        Chord2_Modifier_Selection.IntegralHeight = false;
        Chord2_Modifier_Selection.Location = new Point(ConstantTable.fi(133), ConstantTable.fi(122));
        Chord2_Modifier_Selection.Margin = new Padding(2);
        Chord2_Modifier_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Chord2_Modifier_Selection.Name = StringTable.fe(9360);
        Chord2_Modifier_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Chord2_Modifier_Selection.TabIndex = 3;
        Chord2_Modifier_Selection.SelectedValueChanged += new EventHandler(Chord2_Modifier_Changed);
        // 
        // Single_Modifier1_Selection
        // 
        Single_Modifier1_Selection.BackColor = SystemColors.Control;
        Single_Modifier1_Selection.DropDownHeight = ConstantTable.fi(129);
        Single_Modifier1_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Single_Modifier1_Selection.ForeColor = SystemColors.ControlText;
        Single_Modifier1_Selection.FormattingEnabled = true;
        Single_Modifier1_Selection.IntegralHeight = false;
        Single_Modifier1_Selection.Location = new Point(ConstantTable.fi(71), ConstantTable.fi(134));
        Single_Modifier1_Selection.Margin = new Padding(2);
        Single_Modifier1_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Single_Modifier1_Selection.Name = StringTable.fe(9376);
        Single_Modifier1_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Single_Modifier1_Selection.TabIndex = 6;
        Single_Modifier1_Selection.SelectedIndexChanged += new EventHandler(Single_Modifier1_Changed);
        // 
        // Chord1_Key_Selection
        // 
        Chord1_Key_Selection.BackColor = SystemColors.Control;
        Chord1_Key_Selection.DropDownHeight = ConstantTable.fi(129);
        Chord1_Key_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Chord1_Key_Selection.DropDownWidth = ConstantTable.fi(111);
        Chord1_Key_Selection.ForeColor = SystemColors.ControlText;
        Chord1_Key_Selection.FormattingEnabled = true;
        Chord1_Key_Selection.IntegralHeight = false;
        Chord1_Key_Selection.Location = new Point(ConstantTable.fi(116), ConstantTable.fi(122));
        Chord1_Key_Selection.Margin = new Padding(2);
        Chord1_Key_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Chord1_Key_Selection.Name = StringTable.fe(9392);
        Chord1_Key_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Chord1_Key_Selection.TabIndex = 2;
        Chord1_Key_Selection.SelectedValueChanged += new EventHandler(Chord1_Key_Changed);
        // 
        // Single_Modifier2_Selection
        // 
        Single_Modifier2_Selection.BackColor = SystemColors.Control;
        Single_Modifier2_Selection.DropDownHeight = ConstantTable.fi(129);
        Single_Modifier2_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Single_Modifier2_Selection.DropDownWidth = ConstantTable.fi(114);
        Single_Modifier2_Selection.ForeColor = SystemColors.ControlText;
        Single_Modifier2_Selection.FormattingEnabled = true;
        Single_Modifier2_Selection.IntegralHeight = false;
        Single_Modifier2_Selection.Location = new Point(ConstantTable.fi(116), ConstantTable.fi(134));
        Single_Modifier2_Selection.Margin = new Padding(2);
        Single_Modifier2_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Single_Modifier2_Selection.Name = StringTable.fe(9547);
        Single_Modifier2_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Single_Modifier2_Selection.TabIndex = 7;
        Single_Modifier2_Selection.SelectedIndexChanged += new EventHandler(Single_Modifier2_Changed);
        // 
        // Chord1_Modifier_Selection
        // 
        Chord1_Modifier_Selection.DropDownHeight = ConstantTable.fi(129);
        Chord1_Modifier_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Chord1_Modifier_Selection.ForeColor = SystemColors.ControlText;
        Chord1_Modifier_Selection.FormattingEnabled = true;
        Chord1_Modifier_Selection.IntegralHeight = false;
        Chord1_Modifier_Selection.Location = new Point(ConstantTable.fi(71), ConstantTable.fi(122));
        Chord1_Modifier_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Chord1_Modifier_Selection.Name = StringTable.fe(9563);
        Chord1_Modifier_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Chord1_Modifier_Selection.TabIndex = 1;
        Chord1_Modifier_Selection.SelectedValueChanged += new EventHandler(Chord1_Modifier_Changed);
        // 
        // Single_Key_Selection
        // 
        Single_Key_Selection.BackColor = SystemColors.Control;
        Single_Key_Selection.DropDownHeight = ConstantTable.fi(129);
        Single_Key_Selection.DropDownStyle = ComboBoxStyle.DropDownList;
        Single_Key_Selection.DropDownWidth = ConstantTable.fi(111);
        Single_Key_Selection.ForeColor = SystemColors.ControlText;
        Single_Key_Selection.FormattingEnabled = true;
        Single_Key_Selection.IntegralHeight = false;
        Single_Key_Selection.Location = new Point(ConstantTable.fi(133), ConstantTable.fi(134));
        Single_Key_Selection.Margin = new Padding(2);
        Single_Key_Selection.MaxDropDownItems = ConstantTable.fi(131);
        Single_Key_Selection.Name = StringTable.fe(9579);
        Single_Key_Selection.Size = new Size(ConstantTable.fi(114), ConstantTable.fi(13));
        Single_Key_Selection.TabIndex = ConstantTable.fi(126);
        Single_Key_Selection.SelectedIndexChanged += new EventHandler(Single_Key_Changed);
        // 
        // Label_Plus1
        // 
        Label_Plus1.AutoSize = true;
        Label_Plus1.BackColor = SystemColors.Control;
        Label_Plus1.FlatStyle = FlatStyle.Flat;
        Label_Plus1.Font = new Font(StringTable.fe(9457), ConstantTable.fk(0), FontStyle.Bold, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        Label_Plus1.Location = new Point(ConstantTable.fi(135), ConstantTable.fi(88));
        Label_Plus1.Margin = new Padding(2, 0, 2, 0);
        Label_Plus1.Name = StringTable.fe(9570);
        Label_Plus1.Size = new Size(ConstantTable.fi(62), ConstantTable.fi(9));
        Label_Plus1.TabIndex = ConstantTable.fi(116);
        Label_Plus1.Text = StringTable.fe(9595);
        // 
        // Radio_Default
        // 
        Radio_Default.AutoSize = true;
        Radio_Default.Checked = true;
        Radio_Default.Location = new Point(11, ConstantTable.fi(123));
        Radio_Default.Margin = new Padding(2);
        Radio_Default.Name = StringTable.fe(9589);
        Radio_Default.Size = new Size(ConstantTable.fi(62), ConstantTable.fi(9));
        Radio_Default.TabIndex = 0;
        Radio_Default.TabStop = true;
        Radio_Default.UseVisualStyleBackColor = true;
        Radio_Default.CheckedChanged += new EventHandler(Radio_Default_CheckedChanged);
        // 
        // Label_Comma
        // 
        Label_Comma.AutoSize = true;
        Label_Comma.BackColor = SystemColors.Control;
        Label_Comma.FlatStyle = FlatStyle.Flat;
        Label_Comma.Font = new Font(StringTable.fe(9457), ConstantTable.fk(0), FontStyle.Bold, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        Label_Comma.Location = new Point(ConstantTable.fi(136), ConstantTable.fi(88));
        Label_Comma.Margin = new Padding(2, 0, 2, 0);
        Label_Comma.Name = StringTable.fe(9485);
        Label_Comma.Size = new Size(11, ConstantTable.fi(9));
        Label_Comma.TabIndex = ConstantTable.fi(117);
        Label_Comma.Text = StringTable.fe(9482);
        // 
        // Radio_Single
        // 
        Radio_Single.AutoSize = true;
        Radio_Single.Location = new Point(11, ConstantTable.fi(137));
        Radio_Single.Margin = new Padding(2);
        Radio_Single.Name = StringTable.fe(9476);
        Radio_Single.Size = new Size(ConstantTable.fi(62), ConstantTable.fi(9));
        Radio_Single.TabIndex = 5;
        Radio_Single.UseVisualStyleBackColor = true;
        // 
        // Label_Plus2
        // 
        Label_Plus2.AutoSize = true;
        Label_Plus2.BackColor = SystemColors.Control;
        Label_Plus2.FlatStyle = FlatStyle.Flat;
        Label_Plus2.Font = new Font(StringTable.fe(9457), ConstantTable.fk(0), FontStyle.Bold, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        Label_Plus2.Location = new Point(ConstantTable.fi(138), ConstantTable.fi(88));
        Label_Plus2.Margin = new Padding(2, 0, 2, 0);
        Label_Plus2.Name = StringTable.fe(9501);
        Label_Plus2.Size = new Size(ConstantTable.fi(62), ConstantTable.fi(9));
        Label_Plus2.TabIndex = ConstantTable.fi(111);
        Label_Plus2.Text = StringTable.fe(9595);
        // 
        // Label_Plus3
        // 
        Label_Plus3.AutoSize = true;
        Label_Plus3.BackColor = SystemColors.Control;
        Label_Plus3.FlatStyle = FlatStyle.Flat;
        Label_Plus3.Font = new Font(StringTable.fe(9457), ConstantTable.fk(0), FontStyle.Bold, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        Label_Plus3.Location = new Point(ConstantTable.fi(139), ConstantTable.fi(140));
        Label_Plus3.Margin = new Padding(2, 0, 2, 0);
        Label_Plus3.Name = StringTable.fe(9498);
        Label_Plus3.Size = new Size(ConstantTable.fi(62), ConstantTable.fi(9));
        Label_Plus3.TabIndex = ConstantTable.fi(141);
        Label_Plus3.Text = StringTable.fe(9595);
        // 
        // Label_Plus4
        // 
        Label_Plus4.AutoSize = true;
        Label_Plus4.BackColor = SystemColors.Control;
        Label_Plus4.FlatStyle = FlatStyle.Flat;
        Label_Plus4.Font = new Font(StringTable.fe(9457), ConstantTable.fk(0), FontStyle.Bold, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        Label_Plus4.Location = new Point(ConstantTable.fi(135), ConstantTable.fi(140));
        Label_Plus4.Margin = new Padding(2, 0, 2, 0);
        Label_Plus4.Name = StringTable.fe(9491);
        Label_Plus4.Size = new Size(ConstantTable.fi(62), ConstantTable.fi(9));
        Label_Plus4.TabIndex = ConstantTable.fi(73);
        Label_Plus4.Text = StringTable.fe(9595);
        // 
        // Label_GetTableVariable
        // 
        Label_GetTableVariable.AutoSize = true;
        Label_GetTableVariable.Location = new Point(ConstantTable.fi(63), 10);
        Label_GetTableVariable.Margin = new Padding(2, 0, 2, 0);
        Label_GetTableVariable.Name = StringTable.fe(9512);
        Label_GetTableVariable.Size = new Size(ConstantTable.fi(142), ConstantTable.fi(9));
        Label_GetTableVariable.TabIndex = ConstantTable.fi(143);
        Label_GetTableVariable.Text = StringTable.fe(9521);
        // 
        // Panel_Main
        // 
        Panel_Main.Controls.Add(Label_Info);
        Panel_Main.Controls.Add(Btn_Cancel);
        Panel_Main.Controls.Add(Btn_OK);
        Panel_Main.Controls.Add(Label_GetTableVariable);
        Panel_Main.Controls.Add(Label_Plus4);
        Panel_Main.Controls.Add(Label_Plus3);
        Panel_Main.Controls.Add(Label_Plus2);
        Panel_Main.Controls.Add(Radio_Single);
        Panel_Main.Controls.Add(Label_Comma);
        Panel_Main.Controls.Add(Radio_Default);
        Panel_Main.Controls.Add(Label_Plus1);
        Panel_Main.Controls.Add(Single_Key_Selection);
        Panel_Main.Controls.Add(Chord1_Modifier_Selection);
        Panel_Main.Controls.Add(Single_Modifier2_Selection);
        Panel_Main.Controls.Add(Chord1_Key_Selection);
        Panel_Main.Controls.Add(Single_Modifier1_Selection);
        Panel_Main.Controls.Add(Chord2_Modifier_Selection);
        Panel_Main.Controls.Add(TxtBox_ConnectCode);
        Panel_Main.Controls.Add(Chord2_Key_Selection);
        Panel_Main.Dock = DockStyle.Fill;
        Panel_Main.Location = new Point(0, 0);
        Panel_Main.Margin = new Padding(2);
        Panel_Main.Name = StringTable.fe(9689);
        Panel_Main.Size = new Size(ConstantTable.fi(144), ConstantTable.fi(145));
        Panel_Main.TabIndex = ConstantTable.fi(146);
        // 
        // Label_Info
        // 
        Label_Info.BackColor = Color.White;
        Label_Info.BorderStyle = BorderStyle.FixedSingle;
        Label_Info.Font = new Font(StringTable.fe(9457), ConstantTable.fk(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
        Label_Info.ForeColor = Color.DarkRed;
        Label_Info.Location = new Point(11, ConstantTable.fi(147));
        Label_Info.Name = StringTable.fe(9686);
        Label_Info.Size = new Size(ConstantTable.fi(148), ConstantTable.fi(149));
        Label_Info.TabIndex = ConstantTable.fi(150);
        Label_Info.Text = StringTable.fe(9711);
        Label_Info.TextAlign = (ContentAlignment)ConstantTable.fi(46);
        // 
        // Btn_Cancel
        // 
        Btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        Btn_Cancel.DialogResult = DialogResult.Cancel;
        Btn_Cancel.Location = new Point(ConstantTable.fi(151), ConstantTable.fi(152));
        Btn_Cancel.Margin = new Padding(2);
        Btn_Cancel.Name = StringTable.fe(9713);
        Btn_Cancel.Size = new Size(ConstantTable.fi(81), ConstantTable.fi(52));
        Btn_Cancel.TabIndex = 11;
        Btn_Cancel.Text = StringTable.fe(9611);
        Btn_Cancel.UseVisualStyleBackColor = true;
        // 
        // Btn_OK
        // 
        Btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        Btn_OK.DialogResult = DialogResult.OK;
        Btn_OK.Location = new Point(ConstantTable.fi(153), ConstantTable.fi(152));
        Btn_OK.Margin = new Padding(2);
        Btn_OK.Name = StringTable.fe(9600);
        Btn_OK.Size = new Size(ConstantTable.fi(81), ConstantTable.fi(52));
        Btn_OK.TabIndex = 10;
        Btn_OK.Text = StringTable.fe(9630);
        Btn_OK.UseVisualStyleBackColor = true;
        // 
        // Panel_Bottom
        // 
        Panel_Bottom.BackColor = Color.FromArgb(0, ConstantTable.fi(19), ConstantTable.fi(20));
        Panel_Bottom.Dock = DockStyle.Bottom;
        Panel_Bottom.Location = new Point(0, ConstantTable.fi(148));
        Panel_Bottom.Margin = new Padding(2);
        Panel_Bottom.Name = StringTable.fe(9627);
        Panel_Bottom.Size = new Size(ConstantTable.fi(144), 5);
        Panel_Bottom.TabIndex = ConstantTable.fi(154);
        // 
        // KeyComboDialog
        // 
        AutoScaleDimensions = new SizeF(ConstantTable.fk(1), ConstantTable.fk(2));
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = Btn_Cancel;
        ClientSize = new Size(ConstantTable.fi(144), ConstantTable.fi(145));
        Controls.Add(Panel_Bottom);
        Controls.Add(Panel_Main);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        KeyPreview = true;
        Margin = new Padding(2);
        Name = StringTable.fe(9616);
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.fe(9639);
        KeyUp += new KeyEventHandler(OnKeyDown);
        Panel_Main.ResumeLayout(false);
        Panel_Main.PerformLayout();
        ResumeLayout(false);
    }
}
