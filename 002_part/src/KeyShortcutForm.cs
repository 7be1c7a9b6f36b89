/*
 * Builds a keyboard shortcut string from drop-down choices in a modal dialog with two modes: a
 * two-chord sequence (modifier and key, then modifier and key) or one combination of up to two
 * optional modifiers and a key. The constructor fills every combo box, then parses an existing
 * mapping to preselect items and pick the mode. All seven combo boxes and the sequence radio route
 * their changes through PopulateDropDowns, which rewrites the read-only text box that Shortcut
 * returns. Save and Cancel close the dialog through their DialogResult values, and Escape also
 * cancels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class KeyShortcutForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Non-alphanumeric keys offered in the key lists; GetKeys matches these by enum value, so any
    /// other Keys name with the same value (for example Return for Enter) is listed too.
    /// </summary>
    private static readonly Keys[] CommonKeys = new[]
    {
        Keys.PageUp, Keys.PageDown, Keys.Space, Keys.Home, Keys.Left, Keys.Up, Keys.Insert,
        Keys.Right, Keys.Down, Keys.Delete, Keys.Tab, Keys.Enter, Keys.Pause, Keys.PrintScreen,
        Keys.Scroll, Keys.Apps, Keys.Back, Keys.End, Keys.Escape
    };

    /// <summary>
    /// Matched by enum name rather than by value, so only these exact names are added, even where
    /// another name shares the value.
    /// </summary>
    private static readonly string[] CommonKeyNames = new[] { "Oemcomma", "OemPeriod", "Oemtilde" };

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyShortcutForm"/> class.
    /// </summary>
    public KeyShortcutForm(string initialShortcutText, string mappedTo)
    {
        // InitializeDropDowns must run before SetKeysFromInitialShortcut, because a combo box with
        // no items has nothing to select.
        InitializeComponent();
        InitializeDropDowns(); //initialize comboboxes and their region of all items
        SetKeysFromInitialShortcut(initialShortcutText, mappedTo); //set's from initial.
    }

    /// <summary>
    /// With an empty mapping, SetKeysFromInitialShortcut sets the label and returns without
    /// preselecting anything.
    /// </summary>
    public KeyShortcutForm(string initialShortcutText) : this(initialShortcutText, "")
    {
    }


    public string Shortcut
    {
        get { return txtKeyShortcut.Text; }
    }

    public string CurrentBinding
    {
        get
        {
          // Returns the initial shortcut text shown in the label, not the edited result, which
          // Shortcut holds.
          return this.lblInitial.Text;
        }
    }

    /// <summary>
    /// Handles the KeyUp event of the KeyShortcutForm control.
    /// </summary>
    private void KeyShortcutForm_KeyUp(object sender, KeyEventArgs e)
    {
        // KeyPreview is on, so the form gets Escape even while a combo box has focus.
        if (e.KeyCode == Keys.Escape)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }

    /// <summary>
    /// Sets the keys from initial shortcut.
    /// </summary>
    private void SetKeysFromInitialShortcut(string initialShortcutText, string mappedTo)
    {
        lblInitial.Text = initialShortcutText;
        // With no mapping, the controls keep their designer state, in which the sequence radio is
        // checked.
        if (mappedTo == "")
        {
            return;
        }
        // Strips the scope prefix so that only the key text is parsed; for example,
        // "Global::Ctrl+K" becomes "Ctrl+K".
        var cleanMapTo = mappedTo.Replace("Global::", "");

        // Any mapping containing a space is parsed as a sequence: first chord "Mod+Key", then the
        // second chord after a space. For example, "Ctrl+K Ctrl+C" gives Ctrl and K, then
        // Ctrl and C.
        if (cleanMapTo.Contains(" ")) //sequence of chords
        {
            var choking = cleanMapTo.Split(' ');

            // Within a chord, the first part goes to the modifier box and the second to the key
            // box; any further parts are ignored.
            var chord = choking[0].Split('+');
            cmbSeqModifier.SelectedItem = chord[0];
            cmbSeqKey.SelectedItem = chord[1];

            if (choking.Length != 1)
            {
                chord = choking[1].Split('+');
                cmbShift.SelectedItem = chord[0];
                cmbAlt.SelectedItem = chord[1];
            }
            // The mode is set before PopulateDropDowns because the text layout depends on which
            // radio is checked.
            SetKeyCode_SequenceRadio(true);
            PopulateDropDowns();
            return;
        }

        var key = cleanMapTo.Split('+');

        //single word
        if (key.Length == 1)
        {
            cmbAltR.SelectedItem = key[0];
            SetKeyCode_SequenceRadio(false);
            PopulateDropDowns();
            return;
        }

        //simple ctrl+k (no ordering)
        if (key.Length == 2)
        {
            cmbC.SelectedItem = key[0];
            cmbAltR.SelectedItem = key[1];
            SetKeyCode_SequenceRadio(false);
            PopulateDropDowns();
            return;
        }

        //we will take the first three positions.
        cmbC.SelectedItem = key[0];
        cmbAltC.SelectedItem = key[1];
        cmbAltR.SelectedItem = key[2];

        SetKeyCode_SequenceRadio(false);
        PopulateDropDowns();
        return;
    }

    private void InitializeDropDowns()
    {
        keysList = GetKeys();
        // Each call builds a new list, since giving two combo boxes the same list instance would
        // bind them to one currency manager and keep their selections in step.
        cmbSeqModifier.DataSource = GetModifierItems(false);
        cmbSeqKey.DataSource = GetKeyItems(false);
        cmbShift.DataSource = GetModifierItems(false);
        cmbAlt.DataSource = GetKeyItems(false);
        // Only the multi-key boxes get a leading empty item, so their modifiers and key can be
        // left blank; the sequence boxes offer no blank choice.
        cmbC.DataSource = GetModifierItems(true);
        cmbAltC.DataSource = GetModifierItems(true);
        cmbAltR.DataSource = GetKeyItems(true);
    }

    /// <summary>
    /// Enum.GetNames returns names in value order, so this yields D0 to D9, then A to Z, followed
    /// by the chosen other keys sorted by name.
    /// </summary>
    private List<string> GetKeys()
    {
        var otherKeys = new List<string>();
        var keys = new List<string>();
        foreach (var name in Enum.GetNames(typeof(Keys)))
        {
            var value = (int)Enum.Parse(typeof(Keys), name);
            var key = (Keys)value;

            // Letters and digits are always listed, whether or not they appear in CommonKeys.
            if ((value >= (int)Keys.A && value <= (int)Keys.Z) || (value >= (int)Keys.D0 && value <= (int)Keys.D9))
            {
                keys.Add(name);
                continue;
            }

            if (CommonKeys.Contains(key) || CommonKeyNames.Contains(name))
            {
                otherKeys.Add(name);
            }
        }
        keys.AddRange(otherKeys.OrderBy(k => k));
        return keys;
    }

    /// <summary>
    /// Copies keysList after an optional blank entry, so each combo box gets a list of its own.
    /// </summary>
    private List<string> GetKeyItems(bool includeEmpty)
    {
        var items = new List<string>();
        if (includeEmpty)
        {
            items.Add("");
        }
        items.AddRange(keysList);
        return items;
    }

    private List<string> GetModifierItems(bool includeEmpty)
    {
        var items = new List<string>();
        if (includeEmpty)
        {
            items.Add("");
        }
        items.Add("Ctrl");
        // Keys.Shift and Keys.Alt print as "Shift" and "Alt"; Ctrl is written out because the enum
        // member is named Control.
        items.Add(Keys.Shift.ToString());
        items.Add(Keys.Alt.ToString());
        return items;
    }

    private void SetKeyCode_SequenceRadio(bool sequence)
    {
        // Checks one radio and enables only its group of combo boxes; the other group is disabled
        // but keeps its selections.
        rdoSequence.Checked = sequence;
        cmbSeqModifier.Enabled = cmbShift.Enabled = cmbSeqKey.Enabled = cmbAlt.Enabled = sequence;

        rdoMultiKey.Checked = !sequence;
        cmbC.Enabled = cmbAltC.Enabled = cmbAltR.Enabled = !sequence;
    }

    private void PopulateDropDowns()
    {
        if (rdoSequence.Checked)
        {
            // Joins the two chords with a comma and a space; for example, Ctrl, K, Ctrl, C gives
            // "Ctrl+K, Ctrl+C".
            txtKeyShortcut.Text = cmbSeqModifier.Text + "+" + cmbSeqKey.Text + ", " + cmbShift.Text + "+" + cmbAlt.Text;
            return;
        }

        // Blank modifiers are skipped so that no stray plus signs appear: cmbC "Ctrl", cmbAltC ""
        // and cmbAltR "K" give "Ctrl+K", and with both modifiers set the result is "Ctrl+Shift+K".
        var text = cmbAltR.Text;
        if (cmbAltC.Text != "")
        {
            text = cmbAltC.Text + "+" + text;
        }
        if (cmbC.Text != "")
        {
            text = cmbC.Text + "+" + text;
        }
        txtKeyShortcut.Text = text;
    }

    private void RadioButtons_CheckedChanged(object sender, EventArgs e)
    {
        // Only rdoSequence raises this event, so the sender's Checked value serves as the sequence
        // flag; picking the multi-key radio unchecks rdoSequence and arrives here as false.
        var radioOwner = ((System.Windows.Forms.RadioButton)sender);
        SetKeyCode_SequenceRadio(radioOwner.Checked);
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbSeqModifier_SelectedValueChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbSeqKey_SelectedValueChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbShift_SelectedValueChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbAlt_SelectedIndexChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbC_SelectedIndexChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbAltC_SelectedIndexChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
    }

    private void cmbAltR_SelectedIndexChanged(object sender, EventArgs e)
    {
        PopulateDropDowns(); //call function to populate the textbox with the current values.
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
    private void InitializeComponent()
    {
        this.cmbAlt = new System.Windows.Forms.ComboBox();
        this.txtKeyShortcut = new System.Windows.Forms.TextBox();
        this.cmbShift = new System.Windows.Forms.ComboBox();
        this.cmbC = new System.Windows.Forms.ComboBox();
        this.cmbSeqKey = new System.Windows.Forms.ComboBox();
        this.cmbAltC = new System.Windows.Forms.ComboBox();
        this.cmbSeqModifier = new System.Windows.Forms.ComboBox();
        this.cmbAltR = new System.Windows.Forms.ComboBox();
        this.lblShift = new System.Windows.Forms.Label();
        this.rdoSequence = new System.Windows.Forms.RadioButton();
        this.lblAlt = new System.Windows.Forms.Label();
        this.rdoMultiKey = new System.Windows.Forms.RadioButton();
        this.lblCtrl = new System.Windows.Forms.Label();
        this.lblMulti = new System.Windows.Forms.Label();
        this.lblSequence = new System.Windows.Forms.Label();
        this.lblInitial = new System.Windows.Forms.Label();
        this.pnlMain = new System.Windows.Forms.Panel();
        this.lblWarn = new System.Windows.Forms.Label();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOK = new System.Windows.Forms.Button();
        this.pnlBottom = new System.Windows.Forms.Panel();
        this.pnlMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmbAlt
        // 
        this.cmbAlt.BackColor = System.Drawing.SystemColors.Control;
        this.cmbAlt.DropDownHeight = 122;
        this.cmbAlt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbAlt.DropDownWidth = 90;
        this.cmbAlt.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbAlt.FormattingEnabled = true;
        this.cmbAlt.IntegralHeight = false;
        this.cmbAlt.Location = new System.Drawing.Point(262, 37);
        this.cmbAlt.Margin = new System.Windows.Forms.Padding(2);
        this.cmbAlt.MaxDropDownItems = 20;
        this.cmbAlt.Name = "cmbAlt";
        this.cmbAlt.Size = new System.Drawing.Size(60, 21);
        this.cmbAlt.TabIndex = 4;
        this.cmbAlt.SelectedIndexChanged += new System.EventHandler(this.cmbAlt_SelectedIndexChanged);
        // 
        // txtKeyShortcut
        // 
        this.txtKeyShortcut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txtKeyShortcut.BackColor = System.Drawing.SystemColors.Window;
        this.txtKeyShortcut.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.txtKeyShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
        this.txtKeyShortcut.Location = new System.Drawing.Point(10, 90);
        this.txtKeyShortcut.Margin = new System.Windows.Forms.Padding(2);
        this.txtKeyShortcut.Name = "txtKeyShortcut";
        this.txtKeyShortcut.ReadOnly = true;
        this.txtKeyShortcut.Size = new System.Drawing.Size(312, 21);
        this.txtKeyShortcut.TabIndex = 35;
        // 
        // cmbShift
        // 
        this.cmbShift.BackColor = System.Drawing.SystemColors.Control;
        this.cmbShift.DropDownHeight = 122;
        this.cmbShift.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbShift.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbShift.FormattingEnabled = true;
        this.cmbShift.IntegralHeight = false;
        this.cmbShift.Location = new System.Drawing.Point(185, 37);
        this.cmbShift.Margin = new System.Windows.Forms.Padding(2);
        this.cmbShift.MaxDropDownItems = 20;
        this.cmbShift.Name = "cmbShift";
        this.cmbShift.Size = new System.Drawing.Size(60, 21);
        this.cmbShift.TabIndex = 3;
        this.cmbShift.SelectedValueChanged += new System.EventHandler(this.cmbShift_SelectedValueChanged);
        // 
        // cmbC
        // 
        this.cmbC.BackColor = System.Drawing.SystemColors.Control;
        this.cmbC.DropDownHeight = 122;
        this.cmbC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbC.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbC.FormattingEnabled = true;
        this.cmbC.IntegralHeight = false;
        this.cmbC.Location = new System.Drawing.Point(30, 64);
        this.cmbC.Margin = new System.Windows.Forms.Padding(2);
        this.cmbC.MaxDropDownItems = 20;
        this.cmbC.Name = "cmbC";
        this.cmbC.Size = new System.Drawing.Size(60, 21);
        this.cmbC.TabIndex = 6;
        this.cmbC.SelectedIndexChanged += new System.EventHandler(this.cmbC_SelectedIndexChanged);
        // 
        // cmbSeqKey
        // 
        this.cmbSeqKey.BackColor = System.Drawing.SystemColors.Control;
        this.cmbSeqKey.DropDownHeight = 122;
        this.cmbSeqKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbSeqKey.DropDownWidth = 90;
        this.cmbSeqKey.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbSeqKey.FormattingEnabled = true;
        this.cmbSeqKey.IntegralHeight = false;
        this.cmbSeqKey.Location = new System.Drawing.Point(110, 37);
        this.cmbSeqKey.Margin = new System.Windows.Forms.Padding(2);
        this.cmbSeqKey.MaxDropDownItems = 20;
        this.cmbSeqKey.Name = "cmbSeqKey";
        this.cmbSeqKey.Size = new System.Drawing.Size(60, 21);
        this.cmbSeqKey.TabIndex = 2;
        this.cmbSeqKey.SelectedValueChanged += new System.EventHandler(this.cmbSeqKey_SelectedValueChanged);
        // 
        // cmbAltC
        // 
        this.cmbAltC.BackColor = System.Drawing.SystemColors.Control;
        this.cmbAltC.DropDownHeight = 122;
        this.cmbAltC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbAltC.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbAltC.FormattingEnabled = true;
        this.cmbAltC.IntegralHeight = false;
        this.cmbAltC.Location = new System.Drawing.Point(110, 64);
        this.cmbAltC.Margin = new System.Windows.Forms.Padding(2);
        this.cmbAltC.MaxDropDownItems = 20;
        this.cmbAltC.Name = "cmbAltC";
        this.cmbAltC.Size = new System.Drawing.Size(60, 21);
        this.cmbAltC.TabIndex = 7;
        this.cmbAltC.SelectedIndexChanged += new System.EventHandler(this.cmbAltC_SelectedIndexChanged);
        // 
        // cmbSeqModifier
        // 
        this.cmbSeqModifier.DropDownHeight = 122;
        this.cmbSeqModifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbSeqModifier.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbSeqModifier.FormattingEnabled = true;
        this.cmbSeqModifier.IntegralHeight = false;
        this.cmbSeqModifier.Location = new System.Drawing.Point(30, 37);
        this.cmbSeqModifier.MaxDropDownItems = 20;
        this.cmbSeqModifier.Name = "cmbSeqModifier";
        this.cmbSeqModifier.Size = new System.Drawing.Size(60, 21);
        this.cmbSeqModifier.TabIndex = 1;
        this.cmbSeqModifier.SelectedValueChanged += new System.EventHandler(this.cmbSeqModifier_SelectedValueChanged);
        // 
        // cmbAltR
        // 
        this.cmbAltR.BackColor = System.Drawing.SystemColors.Control;
        this.cmbAltR.DropDownHeight = 122;
        this.cmbAltR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbAltR.DropDownWidth = 90;
        this.cmbAltR.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cmbAltR.FormattingEnabled = true;
        this.cmbAltR.IntegralHeight = false;
        this.cmbAltR.Location = new System.Drawing.Point(185, 64);
        this.cmbAltR.Margin = new System.Windows.Forms.Padding(2);
        this.cmbAltR.MaxDropDownItems = 20;
        this.cmbAltR.Name = "cmbAltR";
        this.cmbAltR.Size = new System.Drawing.Size(60, 21);
        this.cmbAltR.TabIndex = 8;
        this.cmbAltR.SelectedIndexChanged += new System.EventHandler(this.cmbAltR_SelectedIndexChanged);
        // 
        // lblShift
        // 
        this.lblShift.AutoSize = true;
        this.lblShift.BackColor = System.Drawing.SystemColors.Control;
        this.lblShift.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.lblShift.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.lblShift.Location = new System.Drawing.Point(91, 40);
        this.lblShift.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblShift.Name = "lblShift";
        this.lblShift.Size = new System.Drawing.Size(14, 13);
        this.lblShift.TabIndex = 110;
        this.lblShift.Text = "+";
        // 
        // rdoSequence
        // 
        this.rdoSequence.AutoSize = true;
        this.rdoSequence.Checked = true;
        this.rdoSequence.Location = new System.Drawing.Point(10, 39);
        this.rdoSequence.Margin = new System.Windows.Forms.Padding(2);
        this.rdoSequence.Name = "rdoSequence";
        this.rdoSequence.Size = new System.Drawing.Size(14, 13);
        this.rdoSequence.TabIndex = 0;
        this.rdoSequence.TabStop = true;
        this.rdoSequence.UseVisualStyleBackColor = true;
        this.rdoSequence.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
        // 
        // lblAlt
        // 
        this.lblAlt.AutoSize = true;
        this.lblAlt.BackColor = System.Drawing.SystemColors.Control;
        this.lblAlt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.lblAlt.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.lblAlt.Location = new System.Drawing.Point(171, 40);
        this.lblAlt.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblAlt.Name = "lblAlt";
        this.lblAlt.Size = new System.Drawing.Size(10, 13);
        this.lblAlt.TabIndex = 111;
        this.lblAlt.Text = ",";
        // 
        // rdoMultiKey
        // 
        this.rdoMultiKey.AutoSize = true;
        this.rdoMultiKey.Location = new System.Drawing.Point(10, 66);
        this.rdoMultiKey.Margin = new System.Windows.Forms.Padding(2);
        this.rdoMultiKey.Name = "rdoMultiKey";
        this.rdoMultiKey.Size = new System.Drawing.Size(14, 13);
        this.rdoMultiKey.TabIndex = 5;
        this.rdoMultiKey.UseVisualStyleBackColor = true;
        // 
        // lblCtrl
        // 
        this.lblCtrl.AutoSize = true;
        this.lblCtrl.BackColor = System.Drawing.SystemColors.Control;
        this.lblCtrl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.lblCtrl.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.lblCtrl.Location = new System.Drawing.Point(246, 40);
        this.lblCtrl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblCtrl.Name = "lblCtrl";
        this.lblCtrl.Size = new System.Drawing.Size(14, 13);
        this.lblCtrl.TabIndex = 90;
        this.lblCtrl.Text = "+";
        // 
        // lblMulti
        // 
        this.lblMulti.AutoSize = true;
        this.lblMulti.BackColor = System.Drawing.SystemColors.Control;
        this.lblMulti.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.lblMulti.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.lblMulti.Location = new System.Drawing.Point(170, 67);
        this.lblMulti.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblMulti.Name = "lblMulti";
        this.lblMulti.Size = new System.Drawing.Size(14, 13);
        this.lblMulti.TabIndex = 134;
        this.lblMulti.Text = "+";
        // 
        // lblSequence
        // 
        this.lblSequence.AutoSize = true;
        this.lblSequence.BackColor = System.Drawing.SystemColors.Control;
        this.lblSequence.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.lblSequence.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.lblSequence.Location = new System.Drawing.Point(91, 67);
        this.lblSequence.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblSequence.Name = "lblSequence";
        this.lblSequence.Size = new System.Drawing.Size(14, 13);
        this.lblSequence.TabIndex = 132;
        this.lblSequence.Text = "+";
        // 
        // lblInitial
        // 
        this.lblInitial.AutoSize = true;
        this.lblInitial.Location = new System.Drawing.Point(35, 9);
        this.lblInitial.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblInitial.Name = "lblInitial";
        this.lblInitial.Size = new System.Drawing.Size(100, 13);
        this.lblInitial.TabIndex = 136;
        this.lblInitial.Text = "(none)";
        // 
        // pnlMain
        // 
        this.pnlMain.Controls.Add(this.lblWarn);
        this.pnlMain.Controls.Add(this.btnCancel);
        this.pnlMain.Controls.Add(this.btnOK);
        this.pnlMain.Controls.Add(this.lblInitial);
        this.pnlMain.Controls.Add(this.lblSequence);
        this.pnlMain.Controls.Add(this.lblMulti);
        this.pnlMain.Controls.Add(this.lblCtrl);
        this.pnlMain.Controls.Add(this.rdoMultiKey);
        this.pnlMain.Controls.Add(this.lblAlt);
        this.pnlMain.Controls.Add(this.rdoSequence);
        this.pnlMain.Controls.Add(this.lblShift);
        this.pnlMain.Controls.Add(this.cmbAltR);
        this.pnlMain.Controls.Add(this.cmbSeqModifier);
        this.pnlMain.Controls.Add(this.cmbAltC);
        this.pnlMain.Controls.Add(this.cmbSeqKey);
        this.pnlMain.Controls.Add(this.cmbC);
        this.pnlMain.Controls.Add(this.cmbShift);
        this.pnlMain.Controls.Add(this.txtKeyShortcut);
        this.pnlMain.Controls.Add(this.cmbAlt);
        this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlMain.Location = new System.Drawing.Point(0, 0);
        this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new System.Drawing.Size(332, 317);
        this.pnlMain.TabIndex = 137;
        // 
        // lblWarn
        // 
        this.lblWarn.BackColor = System.Drawing.Color.White;
        this.lblWarn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblWarn.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(49)));
        this.lblWarn.ForeColor = System.Drawing.Color.DarkRed;
        this.lblWarn.Location = new System.Drawing.Point(10, 118);
        this.lblWarn.Name = "lblWarn";
        this.lblWarn.Size = new System.Drawing.Size(312, 150);
        this.lblWarn.TabIndex = 145;
        this.lblWarn.Text = "This dialog does not ensure valid shortcuts. It is easy to create shortcuts which" +
" will not work as desired, especially if one or more of the keys is too \'common.\'" +
"";
        this.lblWarn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(257, 282);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(65, 23);
        this.btnCancel.TabIndex = 10;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnOK
        // 
        this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(186, 282);
        this.btnOK.Margin = new System.Windows.Forms.Padding(2);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(65, 23);
        this.btnOK.TabIndex = 9;
        this.btnOK.Text = "Save";
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // pnlBottom
        // 
        this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(46)))));
        this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlBottom.Location = new System.Drawing.Point(0, 312);
        this.pnlBottom.Margin = new System.Windows.Forms.Padding(2);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new System.Drawing.Size(332, 5);
        this.pnlBottom.TabIndex = 147;
        // 
        // KeyShortcutForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(332, 317);
        this.Controls.Add(this.pnlBottom);
        this.Controls.Add(this.pnlMain);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.KeyPreview = true;
        this.Margin = new System.Windows.Forms.Padding(2);
        this.Name = "KeyShortcutForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Define Key Shortcut";
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.KeyShortcutForm_KeyUp);
        this.pnlMain.ResumeLayout(false);
        this.pnlMain.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    /// <summary>
    /// Key names built once by GetKeys and copied into the list of every key combo box.
    /// </summary>
    private List<string> keysList;
    private System.ComponentModel.IContainer components;
    private ComboBox cmbAlt;
    private TextBox txtKeyShortcut;
    private ComboBox cmbShift;
    private ComboBox cmbC;
    private ComboBox cmbSeqKey;
    private ComboBox cmbAltC;
    private ComboBox cmbSeqModifier;
    private ComboBox cmbAltR;
    private Label lblShift;
    private RadioButton rdoSequence;
    private Label lblAlt;
    private RadioButton rdoMultiKey;
    private Label lblCtrl;
    private Label lblMulti;
    private Label lblSequence;
    private Label lblInitial;
    private Panel pnlMain;
    private Button btnCancel;
    private Button btnOK;
    private Label lblWarn;
    private Panel pnlBottom;
}
