/*
 * Edits a hotkey string in a small dialog. The constructor fills every combo box with key or
 * modifier names, then parses an existing hotkey text into selections. After that, every selection
 * change rebuilds the read-only preview text that Result returns. Two formats exist: a two-part
 * chord written "Mod_Key + Mod_Key", and a single key with up to two underscore-joined modifier
 * prefixes. rbByPass picks the format, and SetControlsProperties enables only the matching combo
 * boxes. Value returns the first constructor argument through label6, and Escape or Cancel closes
 * the dialog with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public class KeySelectorForm : Form
{
    /// <summary>
    /// Built once by _fillKeys and copied into each key combo by _fillControllerWin, so it must be
    /// set before those calls.
    /// </summary>
    private List<string> _keys;

    public KeySelectorForm(string hotKeyToEdit, string byPassWriteControllerVariable)
    {
        InitializeComponent();
        // FillCombos must run before FillKeys, because FillKeys selects items by name and the
        // combos hold no items until their data sources are set.
        FillCombos();
        FillKeys(hotKeyToEdit, byPassWriteControllerVariable);
    }

    /// <summary>
    /// An empty second argument makes FillKeys stop after setting label6, so no selection is
    /// parsed.
    /// </summary>
    public KeySelectorForm(string hotKeyToEdit) : this(hotKeyToEdit, "")
    {
    }

    public string Result => txtHotKey.Text;

    public string Value => label6.Text;

    /// <summary>
    /// KeyPreview is set on the form, so this sees key releases even while a combo box has focus.
    /// </summary>
    private void HotKeyForm_KeyUp(object sender, KeyEventArgs e)
    {
        var key = e.KeyCode;

        if (key == Keys.Escape)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
    }

    private void FillKeys(string hotKeyToEdit, string byPassWriteControllerVariable)
    {
        label6.Text = hotKeyToEdit;

        if (byPassWriteControllerVariable == "")
            return;

        byPassWriteControllerVariable = byPassWriteControllerVariable.Replace("€", "");

        string[] ctrlAltShift;

        if (byPassWriteControllerVariable.Contains("+"))
        {
            // Chord text is "A_B+C_D"; SetTextBox writes " + ", so each half is trimmed of those
            // spaces. Each half must hold an underscore, or the [1] index throws.
            ctrlAltShift = byPassWriteControllerVariable.Split('+').Select(p => p.Trim()).ToArray();

            if (ctrlAltShift.Length == 1)
            {
                var c1 = ctrlAltShift[0].Split('_');
                cbxVariable.SelectedItem = c1[0];
                ch2.SelectedItem = c1[1];
            }
            else
            {
                // For "Control_A + Alt_F1" this gives cbxVariable Control, ch2 A, ch3 Alt and ch1
                // F1, the same order SetTextBox writes; parts after the second are ignored.
                var first = ctrlAltShift[0].Split('_');
                cbxVariable.SelectedItem = first[0];
                ch2.SelectedItem = first[1];

                var second = ctrlAltShift[1].Split('_');
                ch3.SelectedItem = second[0];
                ch1.SelectedItem = second[1];
            }

            SetControlsProperties(true);
        }
        else
        {
            // For "Control_Alt_F5" this gives lastKey Control, cmbVariable1 Alt and cmbKey F5;
            // "Control_F5" leaves cmbVariable1 untouched, and parts past the third are ignored.
            ctrlAltShift = byPassWriteControllerVariable.Split('_');

            if (ctrlAltShift.Length == 1)
            {
                cmbKey.SelectedItem = ctrlAltShift[0];
            }
            else if (ctrlAltShift.Length == 2)
            {
                lastKey.SelectedItem = ctrlAltShift[0];
                cmbKey.SelectedItem = ctrlAltShift[1];
            }
            else
            {
                lastKey.SelectedItem = ctrlAltShift[0];
                cmbVariable1.SelectedItem = ctrlAltShift[1];
                cmbKey.SelectedItem = ctrlAltShift[2];
            }

            SetControlsProperties(false);
        }

        // Runs last so the preview shows the parsed selections in the chosen format.
        SetTextBox();
    }

    private void FillCombos()
    {
        _keys = _fillKeys();

        // Each combo gets a freshly built list; giving two combos the same list object as
        // DataSource would tie their selections to one shared binding position.
        ch1.DataSource = _fillControllerWin(false);
        ch2.DataSource = _fillControllerWin(false);
        // Passing true puts a blank entry first, so cmbVariable1, lastKey and cmbKey can be left
        // empty; SetTextBox drops a blank modifier instead of writing it.
        cmbVariable1.DataSource = _fillControllerByPassWrite(true);
        ch3.DataSource = _fillControllerByPassWrite(false);
        lastKey.DataSource = _fillControllerByPassWrite(true);
        cbxVariable.DataSource = _fillControllerByPassWrite(false);
        cmbKey.DataSource = _fillControllerWin(true);
    }

    /// <summary>
    /// Returns digit and letter names first, in the order Enum.GetNames yields them, then a fixed
    /// set of other names sorted as strings, so "F10" and "F11" land between "F1" and "F2".
    /// </summary>
    private List<string> _fillKeys()
    {
        var others = new List<string>();
        var theArray = new List<string>();

        var names = Enum.GetNames(typeof(Keys));

        Keys k;

        for (int i = 0; i < names.Length; i++)
        {
            var name = names[i];
            var ns = (int)Enum.Parse(typeof(Keys), name);
            k = (Keys)ns;

            // 48 to 57 and 65 to 90 are the Keys values of D0 to D9 and A to Z.
            if ((ns >= 65 && ns <= 90) || (ns >= 48 && ns <= 57))
            {
                theArray.Add(name);
            }
            else
            {
                if (k == Keys.Insert || k == Keys.Delete || k == Keys.Space || k == Keys.F1 || k == Keys.F2 || k == Keys.F3
                    || k == Keys.Home || k == Keys.F4 || k == Keys.F5 || k == Keys.F6 || k == Keys.F7 || k == Keys.End
                    || k == Keys.F8 || k == Keys.PageUp || k == Keys.F9 || k == Keys.F10 || k == Keys.Insert || k == Keys.Delete
                    || k == Keys.F11 || k == Keys.PageDown || k == Keys.Escape
                    || name == "OemMinus" || name == "Oemplus" || name == "OemOpenBrackets")
                {
                    others.Add(name);
                }
            }
        }

        theArray.AddRange(others.OrderBy(p => p));

        return theArray;
    }

    private List<string> _fillControllerWin(bool all)
    {
        List<string> theList = new List<string>();

        if (all)
            theList.Add("");

        theList.AddRange(_keys);

        return theList;
    }

    /// <summary>
    /// Control stands in the list beside Alt and Shift, and takes part in the text like any other
    /// item.
    /// </summary>
    private List<string> _fillControllerByPassWrite(bool all)
    {
        List<string> theList = new List<string>();

        if (all)
            theList.Add("");

        // These ToString results, "Control", "Alt" and "Shift", are the exact strings FillKeys
        // selects by.
        theList.Add(Keys.Control.ToString());
        theList.Add(Keys.Alt.ToString());
        theList.Add(Keys.Shift.ToString());

        return theList;
    }

    /// <summary>
    /// True means chord format: the four chord combos are enabled and the three single-key combos
    /// are disabled, and false does the reverse.
    /// </summary>
    private void SetControlsProperties(bool enabled)
    {
        // Setting rbByPass.Checked may raise its CheckedChanged, which calls back here with the
        // same value; that second call changes nothing, so no further event follows.
        ch1.Enabled = rbByPass.Checked = enabled;
        ch2.Enabled = enabled;
        ch3.Enabled = enabled;
        cbxVariable.Enabled = enabled;

        var visibilityNoByPass = rbVariable.Checked = !enabled;
        cmbKey.Enabled = visibilityNoByPass;
        cmbVariable1.Enabled = visibilityNoByPass;
        lastKey.Enabled = visibilityNoByPass;
    }

    private void SetTextBox()
    {
        if (rbByPass.Checked)
        {
            // For example Control, A, Alt and F1 give "Control_A + Alt_F1"; the spaces around the
            // plus are what FillKeys trims away.
            txtHotKey.Text = cbxVariable.Text + "_" + ch2.Text + " + " + ch3.Text + "_" + ch1.Text;
        }
        else
        {
            // Built from the key outward: cmbKey F5, blank cmbVariable1 and lastKey Control give
            // "Control_F5".
            var combo = cmbKey.Text;

            if (cmbVariable1.Text != "")
            {
                combo = $"{cmbVariable1.Text}_{combo}";
            }

            if (lastKey.Text != "")
            {
                combo = $"{lastKey.Text}_{combo}";
            }

            txtHotKey.Text = combo;
        }
    }

    /// <summary>
    /// Wired only to rbByPass, so the sender's Checked is true in chord format and false once
    /// picking rbVariable unchecks rbByPass.
    /// </summary>
    private void RbVariable_CheckedChanged(object sender, EventArgs e)
    {
        SetControlsProperties((sender as RadioButton).Checked);
        SetTextBox();
    }

    /// <summary>
    /// This and the handlers below only rebuild the preview; the designer hooks some to
    /// SelectedValueChanged and others to SelectedIndexChanged.
    /// </summary>
    private void CmbVariable_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    private void Ch1_SelectedValueChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    private void CmbKey_SelectedValueChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    private void Ch2_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    private void LastKey_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    private void CmbVariable1_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    private void Ch3_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetTextBox();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        ch1 = new System.Windows.Forms.ComboBox();
        txtHotKey = new System.Windows.Forms.TextBox();
        ch3 = new System.Windows.Forms.ComboBox();
        lastKey = new System.Windows.Forms.ComboBox();
        ch2 = new System.Windows.Forms.ComboBox();
        cmbVariable1 = new System.Windows.Forms.ComboBox();
        cbxVariable = new System.Windows.Forms.ComboBox();
        cmbKey = new System.Windows.Forms.ComboBox();
        label1 = new System.Windows.Forms.Label();
        rbByPass = new System.Windows.Forms.RadioButton();
        label2 = new System.Windows.Forms.Label();
        rbVariable = new System.Windows.Forms.RadioButton();
        label3 = new System.Windows.Forms.Label();
        label4 = new System.Windows.Forms.Label();
        label5 = new System.Windows.Forms.Label();
        label6 = new System.Windows.Forms.Label();
        panel1 = new System.Windows.Forms.Panel();
        label8 = new System.Windows.Forms.Label();
        btnCancel = new System.Windows.Forms.Button();
        btnOk = new System.Windows.Forms.Button();
        panel2 = new System.Windows.Forms.Panel();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // ch1
        // 
        ch1.BackColor = System.Drawing.SystemColors.Control;
        ch1.DropDownHeight = 68;
        ch1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        ch1.DropDownWidth = 90;
        ch1.ForeColor = System.Drawing.SystemColors.ControlText;
        ch1.FormattingEnabled = true;
        ch1.IntegralHeight = false;
        ch1.Location = new System.Drawing.Point(256, 30);
        ch1.Margin = new System.Windows.Forms.Padding(2);
        ch1.MaxDropDownItems = 40;
        ch1.Name = "ch1";
        ch1.Size = new System.Drawing.Size(56, 21);
        ch1.TabIndex = 4;
        ch1.SelectedIndexChanged += Ch1_SelectedValueChanged;
        // 
        // txtHotKey
        // 
        txtHotKey.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        txtHotKey.BackColor = System.Drawing.SystemColors.Window;
        txtHotKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        txtHotKey.ForeColor = System.Drawing.SystemColors.ControlText;
        txtHotKey.Location = new System.Drawing.Point(17, 90);
        txtHotKey.Margin = new System.Windows.Forms.Padding(2);
        txtHotKey.Name = "txtHotKey";
        txtHotKey.ReadOnly = true;
        txtHotKey.Size = new System.Drawing.Size(295, 21);
        txtHotKey.TabIndex = 14;
        // 
        // ch3
        // 
        ch3.BackColor = System.Drawing.SystemColors.Control;
        ch3.DropDownHeight = 68;
        ch3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        ch3.ForeColor = System.Drawing.SystemColors.ControlText;
        ch3.FormattingEnabled = true;
        ch3.IntegralHeight = false;
        ch3.Location = new System.Drawing.Point(182, 30);
        ch3.Margin = new System.Windows.Forms.Padding(2);
        ch3.MaxDropDownItems = 40;
        ch3.Name = "ch3";
        ch3.Size = new System.Drawing.Size(56, 21);
        ch3.TabIndex = 3;
        ch3.SelectedValueChanged += Ch3_SelectedIndexChanged;
        // 
        // lastKey
        // 
        lastKey.BackColor = System.Drawing.SystemColors.Control;
        lastKey.DropDownHeight = 68;
        lastKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        lastKey.ForeColor = System.Drawing.SystemColors.ControlText;
        lastKey.FormattingEnabled = true;
        lastKey.IntegralHeight = false;
        lastKey.Location = new System.Drawing.Point(36, 58);
        lastKey.Margin = new System.Windows.Forms.Padding(2);
        lastKey.MaxDropDownItems = 40;
        lastKey.Name = "lastKey";
        lastKey.Size = new System.Drawing.Size(56, 21);
        lastKey.TabIndex = 6;
        lastKey.SelectedIndexChanged += LastKey_SelectedIndexChanged;
        // 
        // ch2
        // 
        ch2.BackColor = System.Drawing.SystemColors.Control;
        ch2.DropDownHeight = 68;
        ch2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        ch2.DropDownWidth = 90;
        ch2.ForeColor = System.Drawing.SystemColors.ControlText;
        ch2.FormattingEnabled = true;
        ch2.IntegralHeight = false;
        ch2.Location = new System.Drawing.Point(110, 30);
        ch2.Margin = new System.Windows.Forms.Padding(2);
        ch2.MaxDropDownItems = 40;
        ch2.Name = "ch2";
        ch2.Size = new System.Drawing.Size(56, 21);
        ch2.TabIndex = 2;
        ch2.SelectedValueChanged += Ch2_SelectedIndexChanged;
        // 
        // cmbVariable1
        // 
        cmbVariable1.BackColor = System.Drawing.SystemColors.Control;
        cmbVariable1.DropDownHeight = 68;
        cmbVariable1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cmbVariable1.DropDownWidth = 56;
        cmbVariable1.ForeColor = System.Drawing.SystemColors.ControlText;
        cmbVariable1.FormattingEnabled = true;
        cmbVariable1.IntegralHeight = false;
        cmbVariable1.Location = new System.Drawing.Point(110, 58);
        cmbVariable1.Margin = new System.Windows.Forms.Padding(2);
        cmbVariable1.MaxDropDownItems = 40;
        cmbVariable1.Name = "cmbVariable1";
        cmbVariable1.Size = new System.Drawing.Size(56, 21);
        cmbVariable1.TabIndex = 7;
        cmbVariable1.SelectedIndexChanged += CmbVariable1_SelectedIndexChanged;
        // 
        // cbxVariable
        // 
        cbxVariable.DropDownHeight = 68;
        cbxVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cbxVariable.ForeColor = System.Drawing.SystemColors.ControlText;
        cbxVariable.FormattingEnabled = true;
        cbxVariable.IntegralHeight = false;
        cbxVariable.Location = new System.Drawing.Point(36, 30);
        cbxVariable.MaxDropDownItems = 40;
        cbxVariable.Name = "cbxVariable";
        cbxVariable.Size = new System.Drawing.Size(56, 21);
        cbxVariable.TabIndex = 1;
        cbxVariable.SelectedValueChanged += CmbVariable_SelectedIndexChanged;
        // 
        // cmbKey
        // 
        cmbKey.BackColor = System.Drawing.SystemColors.Control;
        cmbKey.DropDownHeight = 68;
        cmbKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cmbKey.DropDownWidth = 90;
        cmbKey.ForeColor = System.Drawing.SystemColors.ControlText;
        cmbKey.FormattingEnabled = true;
        cmbKey.IntegralHeight = false;
        cmbKey.Location = new System.Drawing.Point(182, 58);
        cmbKey.Margin = new System.Windows.Forms.Padding(2);
        cmbKey.MaxDropDownItems = 40;
        cmbKey.Name = "cmbKey";
        cmbKey.Size = new System.Drawing.Size(56, 21);
        cmbKey.TabIndex = 8;
        cmbKey.SelectedIndexChanged += CmbKey_SelectedValueChanged;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.BackColor = System.Drawing.SystemColors.Control;
        label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label1.Location = new System.Drawing.Point(94, 33);
        label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(14, 13);
        label1.TabIndex = 100;
        label1.Text = "Hotkey Preview";
        // 
        // rbByPass
        // 
        rbByPass.AutoSize = true;
        rbByPass.Checked = true;
        rbByPass.Location = new System.Drawing.Point(17, 33);
        rbByPass.Margin = new System.Windows.Forms.Padding(2);
        rbByPass.Name = "rbByPass";
        rbByPass.Size = new System.Drawing.Size(14, 13);
        rbByPass.TabIndex = 0;
        rbByPass.TabStop = true;
        rbByPass.UseVisualStyleBackColor = true;
        rbByPass.CheckedChanged += RbVariable_CheckedChanged;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.BackColor = System.Drawing.SystemColors.Control;
        label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label2.Location = new System.Drawing.Point(168, 33);
        label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(17, 13);
        label2.TabIndex = 101;
        label2.Text = "Alt";
        // 
        // rbVariable
        // 
        rbVariable.AutoSize = true;
        rbVariable.Location = new System.Drawing.Point(17, 61);
        rbVariable.Margin = new System.Windows.Forms.Padding(2);
        rbVariable.Name = "rbVariable";
        rbVariable.Size = new System.Drawing.Size(14, 13);
        rbVariable.TabIndex = 5;
        rbVariable.UseVisualStyleBackColor = true;
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.BackColor = System.Drawing.SystemColors.Control;
        label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label3.Location = new System.Drawing.Point(240, 33);
        label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(14, 13);
        label3.TabIndex = 102;
        label3.Text = "Shift";
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.BackColor = System.Drawing.SystemColors.Control;
        label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label4.Location = new System.Drawing.Point(167, 61);
        label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(14, 13);
        label4.TabIndex = 103;
        label4.Text = "Release";
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.BackColor = System.Drawing.SystemColors.Control;
        label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        label5.Location = new System.Drawing.Point(94, 61);
        label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(14, 13);
        label5.TabIndex = 104;
        label5.Text = "Key";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(14, 9);
        label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(73, 13);
        label6.TabIndex = 105;
        label6.Text = "Pass Function";
        // 
        // panel1
        // 
        panel1.Controls.Add(label8);
        panel1.Controls.Add(btnCancel);
        panel1.Controls.Add(btnOk);
        panel1.Controls.Add(label6);
        panel1.Controls.Add(label5);
        panel1.Controls.Add(label4);
        panel1.Controls.Add(label3);
        panel1.Controls.Add(rbVariable);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(rbByPass);
        panel1.Controls.Add(label1);
        panel1.Controls.Add(cmbKey);
        panel1.Controls.Add(cbxVariable);
        panel1.Controls.Add(cmbVariable1);
        panel1.Controls.Add(ch2);
        panel1.Controls.Add(lastKey);
        panel1.Controls.Add(ch3);
        panel1.Controls.Add(txtHotKey);
        panel1.Controls.Add(ch1);
        panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        panel1.Location = new System.Drawing.Point(0, 0);
        panel1.Margin = new System.Windows.Forms.Padding(2);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(320, 155);
        panel1.TabIndex = 106;
        // 
        // label8
        // 
        label8.BackColor = System.Drawing.Color.White;
        label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        label8.ForeColor = System.Drawing.Color.DarkRed;
        label8.Location = new System.Drawing.Point(17, 118);
        label8.Name = "label8";
        label8.Size = new System.Drawing.Size(150, 27);
        label8.TabIndex = 107;
        label8.Text = "Høytkjøolffgid";
        label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
        btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        btnCancel.Location = new System.Drawing.Point(244, 120);
        btnCancel.Margin = new System.Windows.Forms.Padding(2);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(65, 25);
        btnCancel.TabIndex = 17;
        btnCancel.Text = "&Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnOk
        // 
        btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top;
        btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        btnOk.Location = new System.Drawing.Point(175, 120);
        btnOk.Margin = new System.Windows.Forms.Padding(2);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(65, 25);
        btnOk.TabIndex = 16;
        btnOk.Text = "&OK";
        btnOk.UseVisualStyleBackColor = true;
        // 
        // panel2
        // 
        panel2.BackColor = System.Drawing.Color.FromArgb(0, 19, 20);
        panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
        panel2.Location = new System.Drawing.Point(0, 150);
        panel2.Margin = new System.Windows.Forms.Padding(2);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(320, 5);
        panel2.TabIndex = 141;
        // 
        // KeySelectorForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(320, 155);
        Controls.Add(panel2);
        Controls.Add(panel1);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        KeyPreview = true;
        Margin = new System.Windows.Forms.Padding(2);
        Name = "HotKeyForm";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "HotKey";
        KeyUp += HotKeyForm_KeyUp;
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        ResumeLayout(false);
    }

    #endregion

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox ch1;
    /// <summary>
    /// Read-only; only SetTextBox writes it, and Result reads it.
    /// </summary>
    private System.Windows.Forms.TextBox txtHotKey;
    private System.Windows.Forms.ComboBox ch3;
    private System.Windows.Forms.ComboBox lastKey;
    private System.Windows.Forms.ComboBox ch2;
    private System.Windows.Forms.ComboBox cmbVariable1;
    private System.Windows.Forms.ComboBox cbxVariable;
    private System.Windows.Forms.ComboBox cmbKey;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RadioButton rbByPass;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.RadioButton rbVariable;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    /// <summary>
    /// Holds the hotKeyToEdit text, which Value returns.
    /// </summary>
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Panel panel2;
}
