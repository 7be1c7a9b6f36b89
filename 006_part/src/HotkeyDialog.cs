/*
 * Lets the user build a key-combination string in a dialog, either one key with up to two
 * modifiers or a two-step sequence of modifier:key pairs. The constructor fills each combo box
 * from lists built from the Keys enum, then parses any incoming text back into selections and
 * picks the mode. After that, every selection or mode change calls RefreshText, which rewrites the
 * read-only FC_FilterText box that callers read through ResultText. Both modes hang on
 * FC_BasicMode's check state: when it is checked, the sequence boxes are enabled and the sequence
 * format is produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

public class HotkeyDialog : Form
{
    #region Control Variables
    /// <summary>
    /// Allowed key names in the order LoadAllowedKeys returns them, copied into a fresh list for
    /// each key combo box.
    /// </summary>
    private List<string> keyNames;
    private IContainer components;
    private ComboBox FC_ColOne;
    private TextBox FC_FilterText;
    private ComboBox FC_TypeThree;
    private ComboBox FC_TypeFour;
    private ComboBox FC_TypeOne;
    private ComboBox FC_TypeTwo;
    private ComboBox FC_TypeThreeA;
    private ComboBox FC_TypeFourA;
    private Label FC_MidLabel;
    private RadioButton FC_BasicMode;
    private Label FC_BasicLabel;
    private RadioButton FC_AdvancedMode;
    private Label FC_StartLabel;
    private Label FC_AdvancedLabel;
    private Label FC_EndLabel;
    private Label FC_Text;
    private Panel FC_Container;
    private Button FC_Cancel;
    private Button FC_OK;
    private Label FC_ReadMe;
    private Panel FC_Background;
    #endregion
    #region Public Properties
    /// <summary>
    /// The text built by RefreshText. FC_FilterText is read-only, so only the combo boxes change
    /// it.
    /// </summary>
    public string ResultText
    {
        get { return this.FC_FilterText.Text; }
    }
    public string TitleText
    {
        get { return this.FC_Text.Text; }
    }
    #endregion
    #region Constructors
    /// <summary>
    /// Order matters: the combo boxes need data sources before ApplyFilterText can select items in
    /// them. Setting those sources already raises the selection handlers, so RefreshText also runs
    /// here on partly filled boxes.
    /// </summary>
    public HotkeyDialog(string caption, string filterText)
    {
        this.InitializeComponent();
        this.GetKeyCodes();
        this.PopulateKeyComboBoxes();
        this.ApplyFilterText(caption, filterText);
    }
    public HotkeyDialog(string caption) : this(caption, "") { }
    #endregion
    #region Control Subroutines
    private void FilterControl_KeyUp(object sender, KeyEventArgs e)
    {
        Keys k = e.KeyCode;
        // KeyPreview is on, so the form sees Escape even while a combo box has focus.
        if (k == Keys.Escape) { this.DialogResult = DialogResult.Cancel; this.Close(); }
    }
    private void ApplyFilterText(string c, string t)
    {
        this.FC_Text.Text = c;
        // Empty text keeps the populated selections and picks single-key mode. The designer leaves
        // FC_BasicMode checked, so clearing it raises User_SelectModeChanged, which refreshes the
        // text despite the early return.
        if (t == "") { this.ToggleBasicAdvMode(false); return; }
        // Dropping hyphens turns "Control:A - Shift:B" into "Control:A  Shift:B", which the split
        // below, discarding empty entries, makes ["Control:A", "Shift:B"].
        t = t.Replace("-", "");
        // A space left by the step separator sends the text down the sequence path. Text
        // without one reaches the single-key branch.
        if (t.Contains(" "))
        {
            string[] ss = t.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] y = ss[0].Split(':');
            // The first step fills modifier FC_TypeThreeA and key FC_TypeOne; a second step fills
            // FC_TypeThree and FC_ColOne.
            FC_TypeThreeA.SelectedItem = y[0]; FC_TypeOne.SelectedItem = y[1];
            if (ss.Length != 1)
            {
                string[] w = ss[1].Split(':');
                FC_TypeThree.SelectedItem = w[0]; FC_ColOne.SelectedItem = w[1];
            }
            this.ToggleBasicAdvMode(true);
        }
        else
        {
            // Parts are read as the reverse of RefreshText: "A" sets only the key, "Shift:A" sets
            // FC_TypeFour and the key, and "Shift:Alt:A" also sets FC_TypeTwo. Parts past the
            // third are ignored.
            string[] s = t.Split(':');
            if (s.Length == 1)
            {
                FC_TypeFourA.SelectedItem = s[0];
            }
            else if (s.Length == 2)
            {
                FC_TypeFour.SelectedItem = s[0];
                FC_TypeFourA.SelectedItem = s[1];
            }
            else
            {
                FC_TypeFour.SelectedItem = s[0];
                FC_TypeTwo.SelectedItem = s[1];
                FC_TypeFourA.SelectedItem = s[2];
            }
            this.ToggleBasicAdvMode(false);
        }
        this.RefreshText();
    }
    private void GetKeyCodes()
    {
        this.keyNames = this.LoadAllowedKeys();
    }
    private void PopulateKeyComboBoxes()
    {
        // Blank entries go only to FC_TypeTwo, FC_TypeFour and FC_TypeFourA, the single-key boxes;
        // the sequence boxes always hold a modifier and a key.
        this.FC_TypeOne.DataSource = this.GetLoadedKeyNames(false);
        this.FC_TypeTwo.DataSource = this.GetDefaultComboItemSet(true);
        this.FC_TypeThree.DataSource = this.GetDefaultComboItemSet(false);
        this.FC_TypeFour.DataSource = this.GetDefaultComboItemSet(true);
        this.FC_TypeThreeA.DataSource = this.GetDefaultComboItemSet(false);
        this.FC_TypeFourA.DataSource = this.GetLoadedKeyNames(true);
        this.FC_ColOne.DataSource = this.GetLoadedKeyNames(false);
    }
    private List<string> LoadAllowedKeys()
    {
        // Enum.GetNames returns names in value order, so D0 to D9 (48 to 57) come before A to Z
        // (65 to 90). Tests are by value, so aliases sharing one, such as Enter with Return or
        // Prior with PageUp, each get listed under their own name.
        string[] keys = Enum.GetNames(typeof(Keys));
        List<string> result = new List<string>();
        List<string> otherKeys = new List<string>();
        for (int i = 0; i < keys.Length; i++)
        {
            string keyName = keys[i];
            int iKeyValue;
            Keys key;
            iKeyValue = (int)Enum.Parse(typeof(Keys), keyName);
            key = (Keys)iKeyValue;
            if ((iKeyValue >= (int)Keys.A && iKeyValue <= (int)Keys.Z) ||
                (iKeyValue >= (int)Keys.D0 && iKeyValue <= (int)Keys.D9))
            {
                result.Add(keyName);
            }
            else if (key == Keys.Back || // {BACKSPACE}
            (key == Keys.Tab) || // {TAB}
            (key == Keys.PageDown) || // {PGDN}
            (key == Keys.PageUp) || // {PGUP}
            (key == Keys.Left) || // {LEFT}
            (key == Keys.Right) || // {RIGHT}
            (key == Keys.Up) || // {UP}
            (key == Keys.Insert) || // {INSERT}
            (key == Keys.Home) || // {HOME}
            (key == Keys.End) || // {END}
            (key == Keys.F1) || // F1
            (key == Keys.F2) || // F2
            (key == Keys.F3) || // F3
            (key == Keys.F4) || // F4
            (key == Keys.F5) || // F5
            (key == Keys.F6) || // F6
            (key == Keys.F7) || // F7
            (key == Keys.F8) || // F8
            (key == Keys.F9) || // F9
            (key == Keys.F10) || // F10
            (key == Keys.F11) || // F11
            (key == Keys.F12) || // F12
            (key == Keys.Down) || // VK_DOWN keycode
            ((key == Keys.Space) ||
            (key == Keys.Delete)) ||
            (key == Keys.Return))
            {                    
                otherKeys.Add(keyName);
            }
            else if (keyName == "NumPad0" || keyName == "NumPad1" || keyName == "NumPad2" || keyName == "NumPad3" || keyName == "NumPad4" || keyName == "NumPad5" || keyName == "NumPad6" || keyName == "NumPad7" || keyName == "NumPad8" || keyName == "NumPad9")
            {
                otherKeys.Add(keyName);
            }
        }
        // The other keys follow the letters and digits in string order, so "F10" sorts before
        // "F2".
        result.AddRange(otherKeys.OrderBy(r => r));
        return result;
    }
    private List<string> GetLoadedKeyNames(bool addBlank)
    {
        // A new list per call keeps each combo box on its own position; boxes on one form bound to
        // the same list object share a currency manager and move together.
        List<string> result = new List<string>();
        if (addBlank) { result.Add(""); }
        result.AddRange(this.keyNames);
        return result;
    }
    private List<string> GetDefaultComboItemSet(bool showEmpty)
    {
        List<string> result = new List<string>();
        if (showEmpty) { result.Add(""); }
        // These render as "Control", "Shift" and "Alt", the strings ApplyFilterText selects by.
        result.Add(Keys.Control.ToString());
        result.Add(Keys.Shift.ToString());
        result.Add(Keys.Alt.ToString());
        return result;
    }
    private void ToggleBasicAdvMode(bool isAdvanced)
    {
        ComboBox ca = this.FC_TypeOne;
        ComboBox cb = this.FC_TypeThree;
        ComboBox cc = this.FC_TypeThreeA;
        ComboBox cd = this.FC_ColOne;
        bool en = isAdvanced;
        // FC_BasicMode checked means sequence mode: its four combo boxes are enabled and the three
        // single-key boxes disabled. Setting Checked can raise User_SelectModeChanged, which calls
        // back here with the same value.
        this.FC_BasicMode.Checked = (isAdvanced == true);
        cd.Enabled = cc.Enabled = cb.Enabled = ca.Enabled = en;
        ComboBox ce = this.FC_TypeTwo;
        ComboBox cf = this.FC_TypeFour;
        ComboBox cg = this.FC_TypeFourA;
        this.FC_AdvancedMode.Checked = (isAdvanced == false);
        cg.Enabled = cf.Enabled = ce.Enabled = (isAdvanced == false);
    }
    /// <summary>
    /// For a sequence, the result is built as "Control:A - Shift:B". For a single key, blank
    /// modifiers are dropped. For example, FC_TypeFour "Shift", FC_TypeTwo blank and FC_TypeFourA
    /// "A" give "Shift:A". Filling in both modifiers as well, with FC_TypeTwo "Alt", gives
    /// "Shift:Alt:A".
    /// </summary>
    private void RefreshText()
    {
        bool isAdvanced = this.FC_BasicMode.Checked;
        if (isAdvanced)
        {
            this.FC_FilterText.Text = this.FC_TypeThreeA.Text + ":" + this.FC_TypeOne.Text + " - " + this.FC_TypeThree.Text + ":" + this.FC_ColOne.Text;
            return;
        }
        // Blank modifiers are skipped; a blank key with a modifier still leaves a trailing colon,
        // as in "Shift:".
        string r = FC_TypeFourA.Text;
        if (this.FC_TypeTwo.Text != "")
        {
            r = this.FC_TypeTwo.Text + ":" + r;
        }
        if (this.FC_TypeFour.Text != "")
        {
            r = this.FC_TypeFour.Text + ":" + r;
        }
        this.FC_FilterText.Text = r;
    }
    #endregion
    #region Basic Events and Handlers
    private void User_SelectModeChanged(object sender, EventArgs e)
    {
        // Only FC_BasicMode is wired here. Radio buttons in one container uncheck each other, so
        // picking FC_AdvancedMode also arrives here with Checked false.
        this.ToggleBasicAdvMode((sender as RadioButton).Checked);
        this.RefreshText();
    }
    private void User_SelectedValueChanged(object sender, EventArgs e)
    {
        // Each combo box reaches one of these handlers through SelectedIndexChanged or
        // SelectedValueChanged; all of them just rebuild the text.
        this.RefreshText();
    }
    private void User_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.RefreshText();
    }
    private void User_SelectedIndexChanged_A(object sender, EventArgs e)
    {
        this.RefreshText();
    }
    private void User_SelectedValueChanged_A(object sender, EventArgs e)
    {
        this.RefreshText();
    }
    private void User_SelectedIndexChanged_B(object sender, EventArgs e)
    {
        this.RefreshText();
    }
    private void User_SelectedIndexChanged_C(object sender, EventArgs e)
    {
        this.RefreshText();
    }
    private void User_SelectedIndexChanged_D(object sender, EventArgs e)
    {
        this.RefreshText();
    }
    #endregion
    #region Dispose and Init
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // Releases the designer's component container only when disposing from code, then lets
        // Form dispose its controls.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.FC_ColOne = new System.Windows.Forms.ComboBox();
        this.FC_FilterText = new System.Windows.Forms.TextBox();
        this.FC_TypeThree = new System.Windows.Forms.ComboBox();
        this.FC_TypeFour = new System.Windows.Forms.ComboBox();
        this.FC_TypeOne = new System.Windows.Forms.ComboBox();
        this.FC_TypeTwo = new System.Windows.Forms.ComboBox();
        this.FC_TypeThreeA = new System.Windows.Forms.ComboBox();
        this.FC_TypeFourA = new System.Windows.Forms.ComboBox();
        this.FC_MidLabel = new System.Windows.Forms.Label();
        this.FC_BasicMode = new System.Windows.Forms.RadioButton();
        this.FC_BasicLabel = new System.Windows.Forms.Label();
        this.FC_AdvancedMode = new System.Windows.Forms.RadioButton();
        this.FC_StartLabel = new System.Windows.Forms.Label();
        this.FC_AdvancedLabel = new System.Windows.Forms.Label();
        this.FC_EndLabel = new System.Windows.Forms.Label();
        this.FC_Text = new System.Windows.Forms.Label();
        this.FC_Container = new System.Windows.Forms.Panel();
        this.FC_ReadMe = new System.Windows.Forms.Label();
        this.FC_Cancel = new System.Windows.Forms.Button();
        this.FC_OK = new System.Windows.Forms.Button();
        this.FC_Background = new System.Windows.Forms.Panel();
        this.FC_Container.SuspendLayout();
        this.SuspendLayout();
        // 
        // FC_ColOne
        // 
        this.FC_ColOne.BackColor = System.Drawing.SystemColors.Control;
        this.FC_ColOne.DropDownHeight = 210;
        this.FC_ColOne.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_ColOne.DropDownWidth = 180;
        this.FC_ColOne.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_ColOne.FormattingEnabled = true;
        this.FC_ColOne.IntegralHeight = false;
        this.FC_ColOne.Location = new System.Drawing.Point(210, 199);
        this.FC_ColOne.Margin = new System.Windows.Forms.Padding(2);
        this.FC_ColOne.MaxDropDownItems = 30;
        this.FC_ColOne.Name = "FC_ColOne";
        this.FC_ColOne.Size = new System.Drawing.Size(184, 21);
        this.FC_ColOne.TabIndex = 4;
        this.FC_ColOne.SelectedIndexChanged += new System.EventHandler(this.User_SelectedValueChanged_A);
        // 
        // FC_FilterText
        // 
        this.FC_FilterText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.FC_FilterText.BackColor = System.Drawing.SystemColors.Window;
        this.FC_FilterText.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_FilterText.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_FilterText.Location = new System.Drawing.Point(52, 179);
        this.FC_FilterText.Margin = new System.Windows.Forms.Padding(2);
        this.FC_FilterText.Name = "FC_FilterText";
        this.FC_FilterText.ReadOnly = true;
        this.FC_FilterText.Size = new System.Drawing.Size(214, 21);
        this.FC_FilterText.TabIndex = 99;
        // 
        // FC_TypeThree
        // 
        this.FC_TypeThree.BackColor = System.Drawing.SystemColors.Control;
        this.FC_TypeThree.DropDownHeight = 210;
        this.FC_TypeThree.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_TypeThree.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_TypeThree.FormattingEnabled = true;
        this.FC_TypeThree.IntegralHeight = false;
        this.FC_TypeThree.Location = new System.Drawing.Point(214, 198);
        this.FC_TypeThree.Margin = new System.Windows.Forms.Padding(2);
        this.FC_TypeThree.MaxDropDownItems = 30;
        this.FC_TypeThree.Name = "FC_TypeThree";
        this.FC_TypeThree.Size = new System.Drawing.Size(184, 21);
        this.FC_TypeThree.TabIndex = 3;
        this.FC_TypeThree.SelectedValueChanged += new System.EventHandler(this.User_SelectedIndexChanged_A);
        // 
        // FC_TypeFour
        // 
        this.FC_TypeFour.BackColor = System.Drawing.SystemColors.Control;
        this.FC_TypeFour.DropDownHeight = 210;
        this.FC_TypeFour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_TypeFour.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_TypeFour.FormattingEnabled = true;
        this.FC_TypeFour.IntegralHeight = false;
        this.FC_TypeFour.Location = new System.Drawing.Point(120, 218);
        this.FC_TypeFour.Margin = new System.Windows.Forms.Padding(2);
        this.FC_TypeFour.MaxDropDownItems = 30;
        this.FC_TypeFour.Name = "FC_TypeFour";
        this.FC_TypeFour.Size = new System.Drawing.Size(184, 21);
        this.FC_TypeFour.TabIndex = 6;
        this.FC_TypeFour.SelectedIndexChanged += new System.EventHandler(this.User_SelectedIndexChanged_B);
        // 
        // FC_TypeOne
        // 
        this.FC_TypeOne.BackColor = System.Drawing.SystemColors.Control;
        this.FC_TypeOne.DropDownHeight = 210;
        this.FC_TypeOne.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_TypeOne.DropDownWidth = 180;
        this.FC_TypeOne.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_TypeOne.FormattingEnabled = true;
        this.FC_TypeOne.IntegralHeight = false;
        this.FC_TypeOne.Location = new System.Drawing.Point(188, 199);
        this.FC_TypeOne.Margin = new System.Windows.Forms.Padding(2);
        this.FC_TypeOne.MaxDropDownItems = 30;
        this.FC_TypeOne.Name = "FC_TypeOne";
        this.FC_TypeOne.Size = new System.Drawing.Size(184, 21);
        this.FC_TypeOne.TabIndex = 2;
        this.FC_TypeOne.SelectedValueChanged += new System.EventHandler(this.User_SelectedIndexChanged);
        // 
        // FC_TypeTwo
        // 
        this.FC_TypeTwo.BackColor = System.Drawing.SystemColors.Control;
        this.FC_TypeTwo.DropDownHeight = 210;
        this.FC_TypeTwo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_TypeTwo.DropDownWidth = 184;
        this.FC_TypeTwo.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_TypeTwo.FormattingEnabled = true;
        this.FC_TypeTwo.IntegralHeight = false;
        this.FC_TypeTwo.Location = new System.Drawing.Point(57, 199);
        this.FC_TypeTwo.Margin = new System.Windows.Forms.Padding(2);
        this.FC_TypeTwo.MaxDropDownItems = 30;
        this.FC_TypeTwo.Name = "FC_TypeTwo";
        this.FC_TypeTwo.Size = new System.Drawing.Size(184, 21);
        this.FC_TypeTwo.TabIndex = 7;
        this.FC_TypeTwo.SelectedIndexChanged += new System.EventHandler(this.User_SelectedIndexChanged_C);
        // 
        // FC_TypeThreeA
        // 
        this.FC_TypeThreeA.DropDownHeight = 210;
        this.FC_TypeThreeA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_TypeThreeA.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_TypeThreeA.FormattingEnabled = true;
        this.FC_TypeThreeA.IntegralHeight = false;
        this.FC_TypeThreeA.Location = new System.Drawing.Point(245, 218);
        this.FC_TypeThreeA.MaxDropDownItems = 30;
        this.FC_TypeThreeA.Name = "FC_TypeThreeA";
        this.FC_TypeThreeA.Size = new System.Drawing.Size(184, 21);
        this.FC_TypeThreeA.TabIndex = 1;
        this.FC_TypeThreeA.SelectedValueChanged += new System.EventHandler(this.User_SelectedValueChanged);
        // 
        // FC_TypeFourA
        // 
        this.FC_TypeFourA.BackColor = System.Drawing.SystemColors.Control;
        this.FC_TypeFourA.DropDownHeight = 210;
        this.FC_TypeFourA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FC_TypeFourA.DropDownWidth = 180;
        this.FC_TypeFourA.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FC_TypeFourA.FormattingEnabled = true;
        this.FC_TypeFourA.IntegralHeight = false;
        this.FC_TypeFourA.Location = new System.Drawing.Point(271, 198);
        this.FC_TypeFourA.Margin = new System.Windows.Forms.Padding(2);
        this.FC_TypeFourA.MaxDropDownItems = 30;
        this.FC_TypeFourA.Name = "FC_TypeFourA";
        this.FC_TypeFourA.Size = new System.Drawing.Size(184, 21);
        this.FC_TypeFourA.TabIndex = 8;
        this.FC_TypeFourA.SelectedIndexChanged += new System.EventHandler(this.User_SelectedIndexChanged_D);
        // 
        // FC_MidLabel
        // 
        this.FC_MidLabel.AutoSize = true;
        this.FC_MidLabel.BackColor = System.Drawing.SystemColors.Control;
        this.FC_MidLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.FC_MidLabel.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_MidLabel.Location = new System.Drawing.Point(216, 145);
        this.FC_MidLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.FC_MidLabel.Name = "FC_MidLabel";
        this.FC_MidLabel.Size = new System.Drawing.Size(77, 20);
        this.FC_MidLabel.TabIndex = 116;
        this.FC_MidLabel.Text = "AND";
        // 
        // FC_BasicMode
        // 
        this.FC_BasicMode.AutoSize = true;
        this.FC_BasicMode.Checked = true;
        this.FC_BasicMode.Location = new System.Drawing.Point(52, 201);
        this.FC_BasicMode.Margin = new System.Windows.Forms.Padding(2);
        this.FC_BasicMode.Name = "FC_BasicMode";
        this.FC_BasicMode.Size = new System.Drawing.Size(77, 20);
        this.FC_BasicMode.TabIndex = 0;
        this.FC_BasicMode.TabStop = true;
        this.FC_BasicMode.UseVisualStyleBackColor = true;
        this.FC_BasicMode.CheckedChanged += new System.EventHandler(this.User_SelectModeChanged);
        // 
        // FC_BasicLabel
        // 
        this.FC_BasicLabel.AutoSize = true;
        this.FC_BasicLabel.BackColor = System.Drawing.SystemColors.Control;
        this.FC_BasicLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.FC_BasicLabel.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_BasicLabel.Location = new System.Drawing.Point(56, 145);
        this.FC_BasicLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.FC_BasicLabel.Name = "FC_BasicLabel";
        this.FC_BasicLabel.Size = new System.Drawing.Size(52, 20);
        this.FC_BasicLabel.TabIndex = 111;
        this.FC_BasicLabel.Text = "BASIC";
        // 
        // FC_AdvancedMode
        // 
        this.FC_AdvancedMode.AutoSize = true;
        this.FC_AdvancedMode.Location = new System.Drawing.Point(52, 221);
        this.FC_AdvancedMode.Margin = new System.Windows.Forms.Padding(2);
        this.FC_AdvancedMode.Name = "FC_AdvancedMode";
        this.FC_AdvancedMode.Size = new System.Drawing.Size(77, 20);
        this.FC_AdvancedMode.TabIndex = 5;
        this.FC_AdvancedMode.UseVisualStyleBackColor = true;
        // 
        // FC_StartLabel
        // 
        this.FC_StartLabel.AutoSize = true;
        this.FC_StartLabel.BackColor = System.Drawing.SystemColors.Control;
        this.FC_StartLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.FC_StartLabel.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_StartLabel.Location = new System.Drawing.Point(76, 145);
        this.FC_StartLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.FC_StartLabel.Name = "FC_StartLabel";
        this.FC_StartLabel.Size = new System.Drawing.Size(77, 20);
        this.FC_StartLabel.TabIndex = 117;
        this.FC_StartLabel.Text = "AND";
        // 
        // FC_AdvancedLabel
        // 
        this.FC_AdvancedLabel.AutoSize = true;
        this.FC_AdvancedLabel.BackColor = System.Drawing.SystemColors.Control;
        this.FC_AdvancedLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.FC_AdvancedLabel.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_AdvancedLabel.Location = new System.Drawing.Point(56, 165);
        this.FC_AdvancedLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.FC_AdvancedLabel.Name = "FC_AdvancedLabel";
        this.FC_AdvancedLabel.Size = new System.Drawing.Size(77, 20);
        this.FC_AdvancedLabel.TabIndex = 88;
        this.FC_AdvancedLabel.Text = "AND";
        // 
        // FC_EndLabel
        // 
        this.FC_EndLabel.AutoSize = true;
        this.FC_EndLabel.BackColor = System.Drawing.SystemColors.Control;
        this.FC_EndLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.FC_EndLabel.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_EndLabel.Location = new System.Drawing.Point(216, 165);
        this.FC_EndLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.FC_EndLabel.Name = "FC_EndLabel";
        this.FC_EndLabel.Size = new System.Drawing.Size(77, 20);
        this.FC_EndLabel.TabIndex = 141;
        this.FC_EndLabel.Text = "AND";
        // 
        // FC_Text
        // 
        this.FC_Text.AutoSize = true;
        this.FC_Text.Location = new System.Drawing.Point(95, 86);
        this.FC_Text.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.FC_Text.Name = "FC_Text";
        this.FC_Text.Size = new System.Drawing.Size(201, 20);
        this.FC_Text.TabIndex = 143;
        this.FC_Text.Text = "Edit the following sentence:";
        // 
        // FC_Container
        // 
        this.FC_Container.Controls.Add(this.FC_ReadMe);
        this.FC_Container.Controls.Add(this.FC_Cancel);
        this.FC_Container.Controls.Add(this.FC_OK);
        this.FC_Container.Controls.Add(this.FC_Text);
        this.FC_Container.Controls.Add(this.FC_EndLabel);
        this.FC_Container.Controls.Add(this.FC_AdvancedLabel);
        this.FC_Container.Controls.Add(this.FC_StartLabel);
        this.FC_Container.Controls.Add(this.FC_AdvancedMode);
        this.FC_Container.Controls.Add(this.FC_BasicLabel);
        this.FC_Container.Controls.Add(this.FC_BasicMode);
        this.FC_Container.Controls.Add(this.FC_MidLabel);
        this.FC_Container.Controls.Add(this.FC_TypeFourA);
        this.FC_Container.Controls.Add(this.FC_TypeThreeA);
        this.FC_Container.Controls.Add(this.FC_TypeTwo);
        this.FC_Container.Controls.Add(this.FC_TypeOne);
        this.FC_Container.Controls.Add(this.FC_TypeFour);
        this.FC_Container.Controls.Add(this.FC_TypeThree);
        this.FC_Container.Controls.Add(this.FC_FilterText);
        this.FC_Container.Controls.Add(this.FC_ColOne);
        this.FC_Container.Dock = System.Windows.Forms.DockStyle.Fill;
        this.FC_Container.Location = new System.Drawing.Point(0, 0);
        this.FC_Container.Margin = new System.Windows.Forms.Padding(2);
        this.FC_Container.Name = "FC_Container";
        this.FC_Container.Size = new System.Drawing.Size(400, 225);
        this.FC_Container.TabIndex = 146;
        // 
        // FC_ReadMe
        // 
        this.FC_ReadMe.BackColor = System.Drawing.Color.White;
        this.FC_ReadMe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.FC_ReadMe.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FC_ReadMe.ForeColor = System.Drawing.Color.DarkRed;
        this.FC_ReadMe.Location = new System.Drawing.Point(52, 112);
        this.FC_ReadMe.Name = "FC_ReadMe";
        this.FC_ReadMe.Size = new System.Drawing.Size(273, 22);
        this.FC_ReadMe.TabIndex = 155;
        this.FC_ReadMe.Text = "* Use a PIPE to join multiple criteria sets together *";
        this.FC_ReadMe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // FC_Cancel
        // 
        this.FC_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.FC_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.FC_Cancel.Location = new System.Drawing.Point(272, 248);
        this.FC_Cancel.Margin = new System.Windows.Forms.Padding(2);
        this.FC_Cancel.Name = "FC_Cancel";
        this.FC_Cancel.Size = new System.Drawing.Size(107, 58);
        this.FC_Cancel.TabIndex = 27;
        this.FC_Cancel.Text = "Cancel (ESC)";
        this.FC_Cancel.UseVisualStyleBackColor = true;
        // 
        // FC_OK
        // 
        this.FC_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.FC_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.FC_OK.Location = new System.Drawing.Point(132, 248);
        this.FC_OK.Margin = new System.Windows.Forms.Padding(2);
        this.FC_OK.Name = "FC_OK";
        this.FC_OK.Size = new System.Drawing.Size(107, 58);
        this.FC_OK.TabIndex = 16;
        this.FC_OK.Text = "OK";
        this.FC_OK.UseVisualStyleBackColor = true;
        // 
        // FC_Background
        // 
        this.FC_Background.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
        this.FC_Background.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.FC_Background.Location = new System.Drawing.Point(0, 211);
        this.FC_Background.Margin = new System.Windows.Forms.Padding(2);
        this.FC_Background.Name = "FC_Background";
        this.FC_Background.Size = new System.Drawing.Size(400, 5);
        this.FC_Background.TabIndex = 148;
        // 
        // HotkeyDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.FC_Cancel;
        this.ClientSize = new System.Drawing.Size(400, 225);
        this.Controls.Add(this.FC_Background);
        this.Controls.Add(this.FC_Container);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.KeyPreview = true;
        this.Margin = new System.Windows.Forms.Padding(2);
        this.Name = "FilterControl";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Select criteria for intellisense woes:";
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FilterControl_KeyUp);
        this.FC_Container.ResumeLayout(false);
        this.FC_Container.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion
    #endregion
}
