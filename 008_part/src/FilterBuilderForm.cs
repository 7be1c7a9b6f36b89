/*
 * Lets the user compose a hotkey text, either as a single combination of up to two modifiers plus
 * a key, or as a two-step chord of modifier-and-key pairs. The constructor builds the controls,
 * fills every combo box, then parses any incoming hotkey into combo selections, in that order,
 * because selections can only land on items already bound. Every combo change and mode switch
 * funnels into UpdateResult, which rewrites the read-only result box that callers read through
 * ResultText after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class FilterBuilderForm : Form
{
	/// <summary>
	/// Built once by BuildKeyNames and copied by GetKeyItems, so every key combo offers the same
	/// names in the same order.
	/// </summary>
	private List<string> keyNames;

	private System.ComponentModel.IContainer components;

	private ComboBox secondKeyCombo;

	private TextBox resultTextBox;

	private ComboBox secondModifierCombo;

	private ComboBox modifierCombo1;

	private ComboBox firstKeyCombo;

	private ComboBox modifierCombo2;

	private ComboBox firstModifierCombo;

	private ComboBox keyCombo;

	private Label separatorLabel1;

	private RadioButton chordRadioButton;

	private Label chordSeparatorLabel;

	private RadioButton singleRadioButton;

	private Label separatorLabel2;

	private Label separatorLabel3;

	private Label separatorLabel4;

	private Label descriptionLabel;

	private Panel mainPanel;

	private Button cancelButton;

	private Button okButton;

	private Label noteLabel;

	private Panel bottomPanel;

	/// <summary>
	/// LoadKeyLists must run before LoadHotkey, since LoadHotkey assigns SelectedItem on combos
	/// that need their item lists in place.
	/// </summary>
	public FilterBuilderForm(string title, string hotkey)
	{
		InitializeComponent();
		LoadKeyLists();
		LoadHotkey(title, hotkey);
	}

	/// <summary>
	/// An empty hotkey leaves the combos at their first items and keeps whatever mode the radio
	/// buttons start with.
	/// </summary>
	public FilterBuilderForm(string title)
		: this(title, "")
	{
	}

	public string ResultText => resultTextBox.Text;

	/// <summary>
	/// Returns the title passed to the constructor, because LoadHotkey overwrites the label's
	/// designer text with it.
	/// </summary>
	public string PreviewText => descriptionLabel.Text;

	/// <summary>
	/// KeyPreview is enabled, so this sees key releases from any child control; the matching key
	/// closes the form with the same result value the cancel button carries.
	/// </summary>
	private void OnFormKeyUp(object sender, KeyEventArgs e)
	{
		if ((int)e.KeyCode == IntDecoder.fi(10))
		{
			DialogResult = (DialogResult)IntDecoder.fi(5);
			Close();
		}
	}

	private void LoadHotkey(string title, string hotkey)
	{
		descriptionLabel.Text = title;
		if (hotkey == "")
		{
			SetChordMode(chordRadioButton.Checked);
			return;
		}
		// Strips one marker substring first; the presence of a second marker then picks the chord
		// parsing path over the single-combination path.
		hotkey = hotkey.Replace(StringVault.LookupString(15759), "");
		if (hotkey.Contains(StringVault.LookupString(15757)))
		{
			string[] steps = hotkey.Split((char)IntDecoder.fi(109));
			string[] parts;
			if (steps.Length == IntDecoder.fi(1))
			{
				parts = steps[IntDecoder.fi(0)].Split((char)IntDecoder.fi(110));
				firstModifierCombo.SelectedItem = parts[IntDecoder.fi(0)];
				firstKeyCombo.SelectedItem = parts[IntDecoder.fi(1)];
			}
			else
			{
				parts = steps[IntDecoder.fi(0)].Split((char)IntDecoder.fi(110));
				firstModifierCombo.SelectedItem = parts[IntDecoder.fi(0)];
				firstKeyCombo.SelectedItem = parts[IntDecoder.fi(1)];
				parts = steps[IntDecoder.fi(1)].Split((char)IntDecoder.fi(110));
				secondModifierCombo.SelectedItem = parts[IntDecoder.fi(0)];
				secondKeyCombo.SelectedItem = parts[IntDecoder.fi(1)];
			}
			SetChordMode(IntDecoder.fi(1) != 0);
		}
		else
		{
			// Parts fill the modifier combos first and the key combo last, so the part count
			// decides how many modifiers are restored.
			string[] keys = hotkey.Split((char)IntDecoder.fi(110));
			if (keys.Length == IntDecoder.fi(1))
			{
				keyCombo.SelectedItem = keys[IntDecoder.fi(0)];
			}
			else if (keys.Length == IntDecoder.fi(5))
			{
				modifierCombo1.SelectedItem = keys[IntDecoder.fi(0)];
				keyCombo.SelectedItem = keys[IntDecoder.fi(1)];
			}
			else
			{
				modifierCombo1.SelectedItem = keys[IntDecoder.fi(0)];
				modifierCombo2.SelectedItem = keys[IntDecoder.fi(1)];
				keyCombo.SelectedItem = keys[IntDecoder.fi(5)];
			}
			SetChordMode(IntDecoder.fi(0) != 0);
		}
		UpdateResult();
	}

	/// <summary>
	/// Each combo gets its own list instance; WinForms combos bound to one shared list share a
	/// currency manager and would change selection together.
	/// </summary>
	private void LoadKeyLists()
	{
		keyNames = BuildKeyNames();
		keyCombo.DataSource = GetKeyItems(IntDecoder.fi(1) != 0);
		secondKeyCombo.DataSource = GetKeyItems(IntDecoder.fi(0) != 0);
		secondModifierCombo.DataSource = GetModifierItems(IntDecoder.fi(0) != 0);
		modifierCombo2.DataSource = GetModifierItems(IntDecoder.fi(1) != 0);
		modifierCombo1.DataSource = GetModifierItems(IntDecoder.fi(1) != 0);
		firstModifierCombo.DataSource = GetModifierItems(IntDecoder.fi(0) != 0);
		firstKeyCombo.DataSource = GetKeyItems(IntDecoder.fi(0) != 0);
	}

	/// <summary>
	/// Keys in one value range keep enum declaration order; a fixed set of other keys, chosen by
	/// value or name, is sorted by the default string comparer and appended after them.
	/// Enum.GetNames includes alias names, so two names with the same value can both appear.
	/// </summary>
	private List<string> BuildKeyNames()
	{
		List<string> result = new List<string>();
		List<string> otherKeys = new List<string>();
		string[] names = Enum.GetNames(typeof(Keys));
		for (int i = 0; i < names.Length; i++)
		{
			string name = names[i];
			int value = (int)Enum.Parse(typeof(Keys), name);
			Keys key = (Keys)value;
			if (value >= IntDecoder.fi(81) && value <= IntDecoder.fi(111))
			{
				result.Add(name);
			}
			else if (value < IntDecoder.fi(112) || value > IntDecoder.fi(113))
			{
				if ((int)key == IntDecoder.fi(114) || (int)key == IntDecoder.fi(115) || (int)key == IntDecoder.fi(46) || (int)key == IntDecoder.fi(116) || (int)key == IntDecoder.fi(117) || (int)key == IntDecoder.fi(118) || (int)key == IntDecoder.fi(19) || (int)key == IntDecoder.fi(119) || (int)key == IntDecoder.fi(120) || (int)key == IntDecoder.fi(121) || (int)key == IntDecoder.fi(122) || (int)key == IntDecoder.fi(25) || (int)key == IntDecoder.fi(123) || (int)key == IntDecoder.fi(88) || (int)key == IntDecoder.fi(124) || (int)key == IntDecoder.fi(125) || (int)key == IntDecoder.fi(126) || (int)key == IntDecoder.fi(63) || (int)key == IntDecoder.fi(10) || name == StringVault.LookupString(15795) || name == StringVault.LookupString(15802) || name == StringVault.LookupString(15779))
				{
					otherKeys.Add(name);
				}
			}
		}
		result.AddRange(otherKeys.OrderBy(k => k));
		return result;
	}

	private List<string> GetKeyItems(bool includeEmpty)
	{
		List<string> items = new List<string>();
		if (includeEmpty)
		{
			items.Add("");
		}
		items.AddRange(keyNames);
		return items;
	}

	/// <summary>
	/// Offers three modifier names, one from the string table and two taken from Keys members; the
	/// optional leading empty entry lets a modifier be left out.
	/// </summary>
	private List<string> GetModifierItems(bool includeEmpty)
	{
		List<string> items = new List<string>();
		if (includeEmpty)
		{
			items.Add("");
		}
		items.Add(StringVault.LookupString(15781));
		items.Add(((Keys)IntDecoder.fi(127)).ToString());
		items.Add(((Keys)IntDecoder.fi(128)).ToString());
		return items;
	}

	/// <summary>
	/// Assigning chordRadioButton.Checked to a new value raises CheckedChanged, which re-enters
	/// this method through OnModeChanged with the same flag, so the nested call settles on
	/// identical state.
	/// </summary>
	private void SetChordMode(bool chord)
	{
		secondKeyCombo.Enabled = chordRadioButton.Checked = chord;
		firstKeyCombo.Enabled = chord;
		secondModifierCombo.Enabled = chord;
		firstModifierCombo.Enabled = chord;
		bool single = (chord ? 1 : 0) == IntDecoder.fi(0);
		singleRadioButton.Checked = single;
		keyCombo.Enabled = single;
		modifierCombo2.Enabled = single;
		modifierCombo1.Enabled = single;
	}

	/// <summary>
	/// Chord text always includes both separators, even when a modifier is blank. Unset array slots
	/// stay null, and string.Concat treats them as empty. Single mode prepends modifier2 and then
	/// modifier1, each with its separator only when non-empty. For example, modifier1 "A", an empty
	/// modifier2 and key "K" give "A", the separator, then "K".
	/// </summary>
	private void UpdateResult()
	{
		if (chordRadioButton.Checked)
		{
			string[] parts = new string[IntDecoder.fi(18)];
			parts[IntDecoder.fi(0)] = firstModifierCombo.Text;
			parts[IntDecoder.fi(1)] = StringVault.LookupString(15790);
			parts[IntDecoder.fi(5)] = firstKeyCombo.Text;
			parts[IntDecoder.fi(4)] = StringVault.LookupString(15788);
			parts[IntDecoder.fi(12)] = secondModifierCombo.Text;
			parts[IntDecoder.fi(11)] = StringVault.LookupString(15790);
			parts[IntDecoder.fi(22)] = secondKeyCombo.Text;
			resultTextBox.Text = string.Concat(parts);
			return;
		}
		string text = keyCombo.Text;
		if (modifierCombo2.Text != "")
		{
			text = modifierCombo2.Text + StringVault.LookupString(15790) + text;
		}
		if (modifierCombo1.Text != "")
		{
			text = modifierCombo1.Text + StringVault.LookupString(15790) + text;
		}
		resultTextBox.Text = text;
	}

	/// <summary>
	/// Only chordRadioButton is wired to this handler, so the sender's Checked value is the chord
	/// flag.
	/// </summary>
	private void OnModeChanged(object sender, EventArgs e)
	{
		SetChordMode((sender as RadioButton).Checked);
		UpdateResult();
	}

	/// <summary>
	/// Combo handlers below differ only in which combo raised them; all of them rebuild the whole
	/// result, whichever part changed.
	/// </summary>
	private void OnFirstModifierChanged(object sender, EventArgs e)
	{
		UpdateResult();
	}

	private void OnFirstKeyChanged(object sender, EventArgs e)
	{
		UpdateResult();
	}

	private void OnSecondModifierChanged(object sender, EventArgs e)
	{
		UpdateResult();
	}

	private void OnSecondKeyChanged(object sender, EventArgs e)
	{
		UpdateResult();
	}

	private void OnModifier1Changed(object sender, EventArgs e)
	{
		UpdateResult();
	}

	private void OnModifier2Changed(object sender, EventArgs e)
	{
		UpdateResult();
	}

	private void OnKeyChanged(object sender, EventArgs e)
	{
		UpdateResult();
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
	/// Layout stays suspended until every control is configured and added. Assigning CancelButton
	/// makes the Escape key click cancelButton.
	/// </summary>
	private void InitializeComponent()
	{
		secondKeyCombo = new ComboBox();
		resultTextBox = new TextBox();
		secondModifierCombo = new ComboBox();
		modifierCombo1 = new ComboBox();
		firstKeyCombo = new ComboBox();
		modifierCombo2 = new ComboBox();
		firstModifierCombo = new ComboBox();
		keyCombo = new ComboBox();
		separatorLabel1 = new Label();
		chordRadioButton = new RadioButton();
		chordSeparatorLabel = new Label();
		singleRadioButton = new RadioButton();
		separatorLabel2 = new Label();
		separatorLabel3 = new Label();
		separatorLabel4 = new Label();
		descriptionLabel = new Label();
		mainPanel = new Panel();
		noteLabel = new Label();
		cancelButton = new Button();
		okButton = new Button();
		bottomPanel = new Panel();
		mainPanel.SuspendLayout();
		SuspendLayout();
		secondKeyCombo.BackColor = SystemColors.Control;
		secondKeyCombo.DropDownHeight = IntDecoder.fi(129);
		secondKeyCombo.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		secondKeyCombo.DropDownWidth = IntDecoder.fi(111);
		secondKeyCombo.ForeColor = SystemColors.ControlText;
		secondKeyCombo.FormattingEnabled = IntDecoder.fi(1) != 0;
		secondKeyCombo.IntegralHeight = IntDecoder.fi(0) != 0;
		secondKeyCombo.Location = new System.Drawing.Point(IntDecoder.fi(130), IntDecoder.fi(122));
		secondKeyCombo.Margin = new Padding(IntDecoder.fi(5));
		secondKeyCombo.MaxDropDownItems = IntDecoder.fi(131);
		secondKeyCombo.Name = StringVault.LookupString(15827);
		secondKeyCombo.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		secondKeyCombo.TabIndex = IntDecoder.fi(12);
		secondKeyCombo.SelectedIndexChanged += OnSecondKeyChanged;
		resultTextBox.Anchor = (AnchorStyles)IntDecoder.fi(9);
		resultTextBox.BackColor = SystemColors.Window;
		resultTextBox.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(4), (FontStyle)IntDecoder.fi(0),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		resultTextBox.ForeColor = SystemColors.ControlText;
		resultTextBox.Location = new System.Drawing.Point(IntDecoder.fi(32), IntDecoder.fi(111));
		resultTextBox.Margin = new Padding(IntDecoder.fi(5));
		resultTextBox.Name = StringVault.LookupString(15821);
		resultTextBox.ReadOnly = IntDecoder.fi(1) != 0;
		resultTextBox.Size = new System.Drawing.Size(IntDecoder.fi(132), IntDecoder.fi(13));
		resultTextBox.TabIndex = IntDecoder.fi(63);
		secondModifierCombo.BackColor = SystemColors.Control;
		secondModifierCombo.DropDownHeight = IntDecoder.fi(129);
		secondModifierCombo.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		secondModifierCombo.ForeColor = SystemColors.ControlText;
		secondModifierCombo.FormattingEnabled = IntDecoder.fi(1) != 0;
		secondModifierCombo.IntegralHeight = IntDecoder.fi(0) != 0;
		secondModifierCombo.Location = new System.Drawing.Point(IntDecoder.fi(133), IntDecoder.fi(122));
		secondModifierCombo.Margin = new Padding(IntDecoder.fi(5));
		secondModifierCombo.MaxDropDownItems = IntDecoder.fi(131);
		secondModifierCombo.Name = StringVault.LookupString(15865);
		secondModifierCombo.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		secondModifierCombo.TabIndex = IntDecoder.fi(4);
		secondModifierCombo.SelectedValueChanged += OnSecondModifierChanged;
		modifierCombo1.BackColor = SystemColors.Control;
		modifierCombo1.DropDownHeight = IntDecoder.fi(129);
		modifierCombo1.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		modifierCombo1.ForeColor = SystemColors.ControlText;
		modifierCombo1.FormattingEnabled = IntDecoder.fi(1) != 0;
		modifierCombo1.IntegralHeight = IntDecoder.fi(0) != 0;
		modifierCombo1.Location = new System.Drawing.Point(IntDecoder.fi(71), IntDecoder.fi(134));
		modifierCombo1.Margin = new Padding(IntDecoder.fi(5));
		modifierCombo1.MaxDropDownItems = IntDecoder.fi(131);
		modifierCombo1.Name = StringVault.LookupString(15849);
		modifierCombo1.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		modifierCombo1.TabIndex = IntDecoder.fi(22);
		modifierCombo1.SelectedIndexChanged += OnModifier1Changed;
		firstKeyCombo.BackColor = SystemColors.Control;
		firstKeyCombo.DropDownHeight = IntDecoder.fi(129);
		firstKeyCombo.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		firstKeyCombo.DropDownWidth = IntDecoder.fi(111);
		firstKeyCombo.ForeColor = SystemColors.ControlText;
		firstKeyCombo.FormattingEnabled = IntDecoder.fi(1) != 0;
		firstKeyCombo.IntegralHeight = IntDecoder.fi(0) != 0;
		firstKeyCombo.Location = new System.Drawing.Point(IntDecoder.fi(116), IntDecoder.fi(122));
		firstKeyCombo.Margin = new Padding(IntDecoder.fi(5));
		firstKeyCombo.MaxDropDownItems = IntDecoder.fi(131);
		firstKeyCombo.Name = StringVault.LookupString(15385);
		firstKeyCombo.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		firstKeyCombo.TabIndex = IntDecoder.fi(5);
		firstKeyCombo.SelectedValueChanged += OnFirstKeyChanged;
		modifierCombo2.BackColor = SystemColors.Control;
		modifierCombo2.DropDownHeight = IntDecoder.fi(129);
		modifierCombo2.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		modifierCombo2.DropDownWidth = IntDecoder.fi(114);
		modifierCombo2.ForeColor = SystemColors.ControlText;
		modifierCombo2.FormattingEnabled = IntDecoder.fi(1) != 0;
		modifierCombo2.IntegralHeight = IntDecoder.fi(0) != 0;
		modifierCombo2.Location = new System.Drawing.Point(IntDecoder.fi(116), IntDecoder.fi(134));
		modifierCombo2.Margin = new Padding(IntDecoder.fi(5));
		modifierCombo2.MaxDropDownItems = IntDecoder.fi(131);
		modifierCombo2.Name = StringVault.LookupString(15366);
		modifierCombo2.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		modifierCombo2.TabIndex = IntDecoder.fi(18);
		modifierCombo2.SelectedIndexChanged += OnModifier2Changed;
		firstModifierCombo.DropDownHeight = IntDecoder.fi(129);
		firstModifierCombo.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		firstModifierCombo.ForeColor = SystemColors.ControlText;
		firstModifierCombo.FormattingEnabled = IntDecoder.fi(1) != 0;
		firstModifierCombo.IntegralHeight = IntDecoder.fi(0) != 0;
		firstModifierCombo.Location = new System.Drawing.Point(IntDecoder.fi(71), IntDecoder.fi(122));
		firstModifierCombo.MaxDropDownItems = IntDecoder.fi(131);
		firstModifierCombo.Name = StringVault.LookupString(15414);
		firstModifierCombo.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		firstModifierCombo.TabIndex = IntDecoder.fi(1);
		firstModifierCombo.SelectedValueChanged += OnFirstModifierChanged;
		keyCombo.BackColor = SystemColors.Control;
		keyCombo.DropDownHeight = IntDecoder.fi(129);
		keyCombo.DropDownStyle = (ComboBoxStyle)IntDecoder.fi(5);
		keyCombo.DropDownWidth = IntDecoder.fi(111);
		keyCombo.ForeColor = SystemColors.ControlText;
		keyCombo.FormattingEnabled = IntDecoder.fi(1) != 0;
		keyCombo.IntegralHeight = IntDecoder.fi(0) != 0;
		keyCombo.Location = new System.Drawing.Point(IntDecoder.fi(133), IntDecoder.fi(134));
		keyCombo.Margin = new Padding(IntDecoder.fi(5));
		keyCombo.MaxDropDownItems = IntDecoder.fi(131);
		keyCombo.Name = StringVault.LookupString(15398);
		keyCombo.Size = new System.Drawing.Size(IntDecoder.fi(114), IntDecoder.fi(13));
		keyCombo.TabIndex = IntDecoder.fi(126);
		keyCombo.SelectedIndexChanged += OnKeyChanged;
		separatorLabel1.AutoSize = IntDecoder.fi(1) != 0;
		separatorLabel1.BackColor = SystemColors.Control;
		separatorLabel1.FlatStyle = (FlatStyle)IntDecoder.fi(0);
		separatorLabel1.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(0), (FontStyle)IntDecoder.fi(1),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		separatorLabel1.Location = new System.Drawing.Point(IntDecoder.fi(135), IntDecoder.fi(88));
		separatorLabel1.Margin = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(5), IntDecoder.fi(0));
		separatorLabel1.Name = StringVault.LookupString(15407);
		separatorLabel1.Size = new System.Drawing.Size(IntDecoder.fi(62), IntDecoder.fi(9));
		separatorLabel1.TabIndex = IntDecoder.fi(116);
		separatorLabel1.Text = StringVault.LookupString(15446);
		chordRadioButton.AutoSize = IntDecoder.fi(1) != 0;
		chordRadioButton.Checked = IntDecoder.fi(1) != 0;
		chordRadioButton.Location = new System.Drawing.Point(IntDecoder.fi(32), IntDecoder.fi(123));
		chordRadioButton.Margin = new Padding(IntDecoder.fi(5));
		chordRadioButton.Name = StringVault.LookupString(15444);
		chordRadioButton.Size = new System.Drawing.Size(IntDecoder.fi(62), IntDecoder.fi(9));
		chordRadioButton.TabIndex = IntDecoder.fi(0);
		chordRadioButton.TabStop = IntDecoder.fi(1) != 0;
		chordRadioButton.UseVisualStyleBackColor = IntDecoder.fi(1) != 0;
		chordRadioButton.CheckedChanged += OnModeChanged;
		chordSeparatorLabel.AutoSize = IntDecoder.fi(1) != 0;
		chordSeparatorLabel.BackColor = SystemColors.Control;
		chordSeparatorLabel.FlatStyle = (FlatStyle)IntDecoder.fi(0);
		chordSeparatorLabel.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(0), (FontStyle)IntDecoder.fi(1),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		chordSeparatorLabel.Location = new System.Drawing.Point(IntDecoder.fi(136), IntDecoder.fi(88));
		chordSeparatorLabel.Margin = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(5), IntDecoder.fi(0));
		chordSeparatorLabel.Name = StringVault.LookupString(15452);
		chordSeparatorLabel.Size = new System.Drawing.Size(IntDecoder.fi(32), IntDecoder.fi(9));
		chordSeparatorLabel.TabIndex = IntDecoder.fi(117);
		chordSeparatorLabel.Text = StringVault.LookupString(15431);
		singleRadioButton.AutoSize = IntDecoder.fi(1) != 0;
		singleRadioButton.Location = new System.Drawing.Point(IntDecoder.fi(32), IntDecoder.fi(137));
		singleRadioButton.Margin = new Padding(IntDecoder.fi(5));
		singleRadioButton.Name = StringVault.LookupString(15429);
		singleRadioButton.Size = new System.Drawing.Size(IntDecoder.fi(62), IntDecoder.fi(9));
		singleRadioButton.TabIndex = IntDecoder.fi(11);
		singleRadioButton.UseVisualStyleBackColor = IntDecoder.fi(1) != 0;
		separatorLabel2.AutoSize = IntDecoder.fi(1) != 0;
		separatorLabel2.BackColor = SystemColors.Control;
		separatorLabel2.FlatStyle = (FlatStyle)IntDecoder.fi(0);
		separatorLabel2.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(0), (FontStyle)IntDecoder.fi(1),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		separatorLabel2.Location = new System.Drawing.Point(IntDecoder.fi(138), IntDecoder.fi(88));
		separatorLabel2.Margin = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(5), IntDecoder.fi(0));
		separatorLabel2.Name = StringVault.LookupString(15436);
		separatorLabel2.Size = new System.Drawing.Size(IntDecoder.fi(62), IntDecoder.fi(9));
		separatorLabel2.TabIndex = IntDecoder.fi(111);
		separatorLabel2.Text = StringVault.LookupString(15446);
		separatorLabel3.AutoSize = IntDecoder.fi(1) != 0;
		separatorLabel3.BackColor = SystemColors.Control;
		separatorLabel3.FlatStyle = (FlatStyle)IntDecoder.fi(0);
		separatorLabel3.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(0), (FontStyle)IntDecoder.fi(1),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		separatorLabel3.Location = new System.Drawing.Point(IntDecoder.fi(139), IntDecoder.fi(140));
		separatorLabel3.Margin = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(5), IntDecoder.fi(0));
		separatorLabel3.Name = StringVault.LookupString(15479);
		separatorLabel3.Size = new System.Drawing.Size(IntDecoder.fi(62), IntDecoder.fi(9));
		separatorLabel3.TabIndex = IntDecoder.fi(141);
		separatorLabel3.Text = StringVault.LookupString(15446);
		separatorLabel4.AutoSize = IntDecoder.fi(1) != 0;
		separatorLabel4.BackColor = SystemColors.Control;
		separatorLabel4.FlatStyle = (FlatStyle)IntDecoder.fi(0);
		separatorLabel4.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(0), (FontStyle)IntDecoder.fi(1),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		separatorLabel4.Location = new System.Drawing.Point(IntDecoder.fi(135), IntDecoder.fi(140));
		separatorLabel4.Margin = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(5), IntDecoder.fi(0));
		separatorLabel4.Name = StringVault.LookupString(15486);
		separatorLabel4.Size = new System.Drawing.Size(IntDecoder.fi(62), IntDecoder.fi(9));
		separatorLabel4.TabIndex = IntDecoder.fi(73);
		separatorLabel4.Text = StringVault.LookupString(15446);
		descriptionLabel.AutoSize = IntDecoder.fi(1) != 0;
		descriptionLabel.Location = new System.Drawing.Point(IntDecoder.fi(63), IntDecoder.fi(47));
		descriptionLabel.Margin = new Padding(IntDecoder.fi(5), IntDecoder.fi(0), IntDecoder.fi(5), IntDecoder.fi(0));
		descriptionLabel.Name = StringVault.LookupString(15457);
		descriptionLabel.Size = new System.Drawing.Size(IntDecoder.fi(142), IntDecoder.fi(9));
		descriptionLabel.TabIndex = IntDecoder.fi(143);
		descriptionLabel.Text = StringVault.LookupString(15512);
		mainPanel.Controls.Add(noteLabel);
		mainPanel.Controls.Add(cancelButton);
		mainPanel.Controls.Add(okButton);
		mainPanel.Controls.Add(descriptionLabel);
		mainPanel.Controls.Add(separatorLabel4);
		mainPanel.Controls.Add(separatorLabel3);
		mainPanel.Controls.Add(separatorLabel2);
		mainPanel.Controls.Add(singleRadioButton);
		mainPanel.Controls.Add(chordSeparatorLabel);
		mainPanel.Controls.Add(chordRadioButton);
		mainPanel.Controls.Add(separatorLabel1);
		mainPanel.Controls.Add(keyCombo);
		mainPanel.Controls.Add(firstModifierCombo);
		mainPanel.Controls.Add(modifierCombo2);
		mainPanel.Controls.Add(firstKeyCombo);
		mainPanel.Controls.Add(modifierCombo1);
		mainPanel.Controls.Add(secondModifierCombo);
		mainPanel.Controls.Add(resultTextBox);
		mainPanel.Controls.Add(secondKeyCombo);
		mainPanel.Dock = (DockStyle)IntDecoder.fi(11);
		mainPanel.Location = new System.Drawing.Point(IntDecoder.fi(0), IntDecoder.fi(0));
		mainPanel.Margin = new Padding(IntDecoder.fi(5));
		mainPanel.Name = StringVault.LookupString(15536);
		mainPanel.Size = new System.Drawing.Size(IntDecoder.fi(144), IntDecoder.fi(145));
		mainPanel.TabIndex = IntDecoder.fi(146);
		noteLabel.BackColor = System.Drawing.Color.White;
		noteLabel.BorderStyle = (BorderStyle)IntDecoder.fi(1);
		noteLabel.Font = new System.Drawing.Font(StringVault.LookupString(15832), IntDecoder.fk(0), (FontStyle)IntDecoder.fi(0),
			(GraphicsUnit)IntDecoder.fi(4), (byte)IntDecoder.fi(48));
		noteLabel.ForeColor = System.Drawing.Color.DarkRed;
		noteLabel.Location = new System.Drawing.Point(IntDecoder.fi(32), IntDecoder.fi(147));
		noteLabel.Name = StringVault.LookupString(15547);
		noteLabel.Size = new System.Drawing.Size(IntDecoder.fi(148), IntDecoder.fi(149));
		noteLabel.TabIndex = IntDecoder.fi(150);
		noteLabel.Text = StringVault.LookupString(15522);
		noteLabel.TextAlign = (ContentAlignment)IntDecoder.fi(46);
		cancelButton.Anchor = (AnchorStyles)IntDecoder.fi(47);
		cancelButton.DialogResult = (DialogResult)IntDecoder.fi(5);
		cancelButton.Location = new System.Drawing.Point(IntDecoder.fi(151), IntDecoder.fi(152));
		cancelButton.Margin = new Padding(IntDecoder.fi(5));
		cancelButton.Name = StringVault.LookupString(15576);
		cancelButton.Size = new System.Drawing.Size(IntDecoder.fi(81), IntDecoder.fi(52));
		cancelButton.TabIndex = IntDecoder.fi(32);
		cancelButton.Text = StringVault.LookupString(15558);
		cancelButton.UseVisualStyleBackColor = IntDecoder.fi(1) != 0;
		okButton.Anchor = (AnchorStyles)IntDecoder.fi(47);
		okButton.DialogResult = (DialogResult)IntDecoder.fi(1);
		okButton.Location = new System.Drawing.Point(IntDecoder.fi(153), IntDecoder.fi(152));
		okButton.Margin = new Padding(IntDecoder.fi(5));
		okButton.Name = StringVault.LookupString(15561);
		okButton.Size = new System.Drawing.Size(IntDecoder.fi(81), IntDecoder.fi(52));
		okButton.TabIndex = IntDecoder.fi(47);
		okButton.Text = StringVault.LookupString(15603);
		okButton.UseVisualStyleBackColor = IntDecoder.fi(1) != 0;
		bottomPanel.BackColor = System.Drawing.Color.FromArgb(IntDecoder.fi(0), IntDecoder.fi(19), IntDecoder.fi(20));
		bottomPanel.Dock = (DockStyle)IntDecoder.fi(5);
		bottomPanel.Location = new System.Drawing.Point(IntDecoder.fi(0), IntDecoder.fi(148));
		bottomPanel.Margin = new Padding(IntDecoder.fi(5));
		bottomPanel.Name = StringVault.LookupString(15606);
		bottomPanel.Size = new System.Drawing.Size(IntDecoder.fi(144), IntDecoder.fi(11));
		bottomPanel.TabIndex = IntDecoder.fi(154);
		AutoScaleDimensions = new System.Drawing.SizeF(IntDecoder.fk(1), IntDecoder.fk(2));
		AutoScaleMode = (AutoScaleMode)IntDecoder.fi(1);
		CancelButton = cancelButton;
		ClientSize = new System.Drawing.Size(IntDecoder.fi(144), IntDecoder.fi(145));
		Controls.Add(bottomPanel);
		Controls.Add(mainPanel);
		FormBorderStyle = (FormBorderStyle)IntDecoder.fi(11);
		KeyPreview = IntDecoder.fi(1) != 0;
		Margin = new Padding(IntDecoder.fi(5));
		Name = StringVault.LookupString(15609);
		StartPosition = (FormStartPosition)IntDecoder.fi(1);
		Text = StringVault.LookupString(15594);
		KeyUp += OnFormKeyUp;
		mainPanel.ResumeLayout(IntDecoder.fi(0) != 0);
		mainPanel.PerformLayout();
		ResumeLayout(IntDecoder.fi(0) != 0);
	}
}
