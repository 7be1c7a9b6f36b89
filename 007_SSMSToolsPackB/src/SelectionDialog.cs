/*
 * Lets the user build a keyboard shortcut, either as one combination of up to two modifiers and a
 * key or as a two-part chord, and shows the result in a read-only box exposed as ResultText. The
 * constructor creates the controls, fills every combo box from the Keys enum, then parses any
 * given shortcut string into selections and a mode. Each combo box change and the mode change call
 * UpdateResult, which rebuilds the text from the boxes' current Text. Releasing one fixed key
 * closes the form with a set dialog result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class SelectionDialog : System.Windows.Forms.Form
{
	#region Declarations

	/// <summary>
	/// Filled once by FillComboBoxes and copied by GetKeyList into each key box's list, so it must
	/// be set before any GetKeyList call.
	/// </summary>
	private System.Collections.Generic.List<string> keyNames;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ComboBox chordSecondKeyComboBox;
	private System.Windows.Forms.TextBox resultTextBox;
	private System.Windows.Forms.ComboBox chordSecondModifierComboBox;
	private System.Windows.Forms.ComboBox firstModifierComboBox;
	private System.Windows.Forms.ComboBox chordFirstKeyComboBox;
	private System.Windows.Forms.ComboBox secondModifierComboBox;
	private System.Windows.Forms.ComboBox chordFirstModifierComboBox;
	private System.Windows.Forms.ComboBox keyComboBox;
	private System.Windows.Forms.Label separatorLabel1;
	private System.Windows.Forms.RadioButton chordRadioButton;
	private System.Windows.Forms.Label separatorLabel2;
	private System.Windows.Forms.RadioButton singleRadioButton;
	private System.Windows.Forms.Label separatorLabel3;
	private System.Windows.Forms.Label separatorLabel4;
	private System.Windows.Forms.Label separatorLabel5;
	private System.Windows.Forms.Label titleLabel;
	private System.Windows.Forms.Panel contentPanel;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Label hintLabel;
	private System.Windows.Forms.Panel footerPanel;
	#endregion

	#region Constructors

	/// <summary>
	/// The order matters: controls must exist before they get data sources, and LoadShortcut can
	/// only select items by name once the lists are bound.
	/// </summary>
	public SelectionDialog(string title, string shortcut)
	{
		this.InitializeComponent();
		this.FillComboBoxes();
		this.LoadShortcut(title, shortcut);
	}

	/// <summary>
	/// With an empty shortcut, LoadShortcut only sets the title. The mode and selections stay as
	/// InitializeComponent and FillComboBoxes left them, with the chord radio button checked.
	/// </summary>
	public SelectionDialog(string title) : this(title, "")
	{
	}

	#endregion

	#region Properties

	/// <summary>
	/// Holds whatever UpdateResult last wrote; callers read it after the dialog closes.
	/// </summary>
	public string ResultText
	{
		get
		{
			return this.resultTextBox.Text;
		}
	}

	public string Title
	{
		get
		{
			return this.titleLabel.Text;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// KeyPreview is set in InitializeComponent, so the form sees key releases before the focused
	/// control does.
	/// </summary>
	private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if ((int)e.KeyCode == IntConstants.Get(10))
		{
			this.DialogResult = (DialogResult)IntConstants.Get(5);
			this.Close();
		}
	}

	/// <summary>
	/// Removes one fixed substring, then chooses chord or single mode by whether a marker remains.
	/// Chord text is split into parts on one character and each part into modifier and key on
	/// another; single text is split only on the key separator. The input is expected to match the
	/// shape UpdateResult writes, because the split arrays are indexed without length checks.
	/// </summary>
	private void LoadShortcut(string title, string shortcut)
	{
		this.titleLabel.Text = title;
		if (shortcut == "")
		{
			return;
		}
		shortcut = shortcut.Replace(EmbeddedResourceLoader.GetDataValue(15465), "");
		char[] keySeparator = new char[IntConstants.Get(1)];
		keySeparator[IntConstants.Get(0)] = (char)IntConstants.Get(110);
		if (shortcut.Contains(EmbeddedResourceLoader.GetDataValue(15467)))
		{
			char[] chordSeparator = new char[IntConstants.Get(1)];
			chordSeparator[IntConstants.Get(0)] = (char)IntConstants.Get(109);
			string[] chords = shortcut.Split(chordSeparator);
			string[] keys;
			// The part count decides whether both chord pairs or only the first pair is filled. In
			// the latter case the second pair keeps its current selection.
			if (chords.Length != IntConstants.Get(1))
			{
				keys = chords[IntConstants.Get(0)].Split(keySeparator);
				this.chordFirstModifierComboBox.SelectedItem = keys[IntConstants.Get(0)];
				this.chordFirstKeyComboBox.SelectedItem = keys[IntConstants.Get(1)];
				keys = chords[IntConstants.Get(1)].Split(keySeparator);
				this.chordSecondModifierComboBox.SelectedItem = keys[IntConstants.Get(0)];
				this.chordSecondKeyComboBox.SelectedItem = keys[IntConstants.Get(1)];
			}
			else
			{
				keys = chords[IntConstants.Get(0)].Split(keySeparator);
				this.chordFirstModifierComboBox.SelectedItem = keys[IntConstants.Get(0)];
				this.chordFirstKeyComboBox.SelectedItem = keys[IntConstants.Get(1)];
			}
			// Setting the radio buttons can raise OnModeChanged only if the state actually
			// changes, so the UpdateResult call below is still needed when the mode was already
			// right.
			this.SetChordMode(IntConstants.Get(1) != 0);
		}
		else
		{
			string[] keys = shortcut.Split(keySeparator);
			// The piece count picks the boxes: a key alone, one modifier plus a key, or, in the
			// last branch, two modifiers plus a key.
			if (keys.Length == IntConstants.Get(1))
			{
				this.keyComboBox.SelectedItem = keys[IntConstants.Get(0)];
			}
			else if (keys.Length == IntConstants.Get(5))
			{
				this.firstModifierComboBox.SelectedItem = keys[IntConstants.Get(0)];
				this.keyComboBox.SelectedItem = keys[IntConstants.Get(1)];
			}
			else
			{
				this.firstModifierComboBox.SelectedItem = keys[IntConstants.Get(0)];
				this.secondModifierComboBox.SelectedItem = keys[IntConstants.Get(1)];
				this.keyComboBox.SelectedItem = keys[IntConstants.Get(5)];
			}
			this.SetChordMode(IntConstants.Get(0) != 0);
		}
		this.UpdateResult();
	}

	/// <summary>
	/// Each box gets its own new list rather than a shared one, because WinForms controls bound to
	/// one list object share a single current position. The flag decides whether a blank entry
	/// leads the list; chord and single boxes differ in this.
	/// </summary>
	private void FillComboBoxes()
	{
		this.keyNames = this.GetKeyNames();
		this.chordFirstKeyComboBox.DataSource = this.GetKeyList(IntConstants.Get(0) != 0);
		this.chordSecondKeyComboBox.DataSource = this.GetKeyList(IntConstants.Get(0) != 0);
		this.keyComboBox.DataSource = this.GetKeyList(IntConstants.Get(1) != 0);
		this.chordFirstModifierComboBox.DataSource = this.GetModifierList(IntConstants.Get(0) != 0);
		this.chordSecondModifierComboBox.DataSource = this.GetModifierList(IntConstants.Get(0) != 0);
		this.firstModifierComboBox.DataSource = this.GetModifierList(IntConstants.Get(1) != 0);
		this.secondModifierComboBox.DataSource = this.GetModifierList(IntConstants.Get(1) != 0);
	}

	/// <summary>
	/// Walks every Keys name, in ascending value order as Enum.GetNames returns them. It keeps
	/// those whose value lies in two fixed ranges, then appends chosen other keys, matched by value
	/// or by name and sorted alphabetically. Because GetNames includes aliases, several names for
	/// one value can each be listed.
	/// </summary>
	private System.Collections.Generic.List<string> GetKeyNames()
	{
		System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<string> otherKeys = new System.Collections.Generic.List<string>();
		string[] names = Enum.GetNames(typeof(Keys));
		for (int index = IntConstants.Get(0); index < names.Length; index += IntConstants.Get(1))
		{
			string name = names[index];
			// Unboxing the parsed value to int lets the checks below compare raw key codes.
			int value = (int)Enum.Parse(typeof(Keys), name);
			Keys key = (Keys)value;
			if ((value >= IntConstants.Get(81) && value <= IntConstants.Get(111))
				|| (value >= IntConstants.Get(112) && value <= IntConstants.Get(113)))
			{
				result.Add(name);
				continue;
			}
			if ((int)key == IntConstants.Get(114) || (int)key == IntConstants.Get(115) || (int)key == IntConstants.Get(46)
				|| (int)key == IntConstants.Get(116) || (int)key == IntConstants.Get(117) || (int)key == IntConstants.Get(118)
				|| (int)key == IntConstants.Get(19) || (int)key == IntConstants.Get(119) || (int)key == IntConstants.Get(120)
				|| (int)key == IntConstants.Get(121) || (int)key == IntConstants.Get(122) || (int)key == IntConstants.Get(25)
				|| (int)key == IntConstants.Get(123) || (int)key == IntConstants.Get(88) || (int)key == IntConstants.Get(124)
				|| (int)key == IntConstants.Get(125) || (int)key == IntConstants.Get(114) || (int)key == IntConstants.Get(115)
				|| (int)key == IntConstants.Get(126) || (int)key == IntConstants.Get(63) || (int)key == IntConstants.Get(10)
				|| name == EmbeddedResourceLoader.GetDataValue(15461)
				|| name == EmbeddedResourceLoader.GetDataValue(15458)
				|| name == EmbeddedResourceLoader.GetDataValue(15477))
			{
				otherKeys.Add(name);
			}
		}
		result.AddRange(otherKeys.OrderBy(name => name));
		return result;
	}

	/// <summary>
	/// Returns a new list on each call, optionally headed by an empty string so a box can show no
	/// key.
	/// </summary>
	private System.Collections.Generic.List<string> GetKeyList(bool includeEmpty)
	{
		System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
		if (includeEmpty)
		{
			result.Add("");
		}
		result.AddRange(this.keyNames);
		return result;
	}

	/// <summary>
	/// After the optional blank come three modifier names: one from the embedded data and two from
	/// Keys.ToString of fixed values.
	/// </summary>
	private System.Collections.Generic.List<string> GetModifierList(bool includeEmpty)
	{
		System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
		if (includeEmpty)
		{
			result.Add("");
		}
		result.Add(EmbeddedResourceLoader.GetDataValue(15475));
		result.Add(((Keys)IntConstants.Get(127)).ToString());
		result.Add(((Keys)IntConstants.Get(128)).ToString());
		return result;
	}

	/// <summary>
	/// The radio button and the four chord boxes follow chord, and the other radio button and the
	/// three single-mode boxes follow the derived single flag.
	/// </summary>
	private void SetChordMode(bool chord)
	{
		this.chordRadioButton.Checked = chord;
		this.chordSecondKeyComboBox.Enabled = chord;
		this.chordFirstKeyComboBox.Enabled = chord;
		this.chordSecondModifierComboBox.Enabled = chord;
		this.chordFirstModifierComboBox.Enabled = chord;
		bool single = (chord ? 1 : 0) == IntConstants.Get(0);
		this.singleRadioButton.Checked = single;
		this.keyComboBox.Enabled = single;
		this.secondModifierComboBox.Enabled = single;
		this.firstModifierComboBox.Enabled = single;
	}

	/// <summary>
	/// In chord mode the text comes from a fixed-size array filled at chosen slots, with modifier
	/// and key joined by one separator and the two parts by another. string.Concat treats unfilled
	/// null slots as empty. In single mode each modifier is prefixed only when non-empty, the
	/// second before the first: first A, second B, key K gives A, sep, B, sep, K.
	/// </summary>
	private void UpdateResult()
	{
		if (this.chordRadioButton.Checked)
		{
			string[] parts = new string[IntConstants.Get(18)];
			parts[IntConstants.Get(0)] = this.chordFirstModifierComboBox.Text;
			parts[IntConstants.Get(1)] = EmbeddedResourceLoader.GetDataValue(15438);
			parts[IntConstants.Get(5)] = this.chordFirstKeyComboBox.Text;
			parts[IntConstants.Get(4)] = EmbeddedResourceLoader.GetDataValue(15432);
			parts[IntConstants.Get(12)] = this.chordSecondModifierComboBox.Text;
			parts[IntConstants.Get(11)] = EmbeddedResourceLoader.GetDataValue(15438);
			parts[IntConstants.Get(22)] = this.chordSecondKeyComboBox.Text;
			this.resultTextBox.Text = string.Concat(parts);
			return;
		}
		string result = this.keyComboBox.Text;
		if (this.secondModifierComboBox.Text != "")
		{
			result = this.secondModifierComboBox.Text + EmbeddedResourceLoader.GetDataValue(15438) + result;
		}
		if (this.firstModifierComboBox.Text != "")
		{
			result = this.firstModifierComboBox.Text + EmbeddedResourceLoader.GetDataValue(15438) + result;
		}
		this.resultTextBox.Text = result;
	}

	/// <summary>
	/// Only chordRadioButton is wired here. Both radio buttons sit in contentPanel, so checking
	/// either unchecks the other and this event fires in both directions; the sender's Checked
	/// value is therefore the chord flag.
	/// </summary>
	private void OnModeChanged(object sender, System.EventArgs e)
	{
		this.SetChordMode((sender as System.Windows.Forms.RadioButton).Checked);
		this.UpdateResult();
	}

	/// <summary>
	/// All seven change handlers only rebuild the result. Chord boxes use SelectedValueChanged
	/// except chordSecondKeyComboBox, and single-mode boxes use SelectedIndexChanged.
	/// </summary>
	private void OnChordFirstModifierChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	private void OnChordFirstKeyChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	private void OnChordSecondModifierChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	private void OnChordSecondKeyChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	private void OnFirstModifierChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	private void OnSecondModifierChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	private void OnKeyChanged(object sender, System.EventArgs e)
	{
		this.UpdateResult();
	}

	/// <summary>
	/// base.Dispose releases the child controls that were added to Controls.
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
	/// Suspends layout on the form and on contentPanel until all controls are placed. It wires the
	/// change handlers, and KeyUp with KeyPreview on. It makes cancelButton the form's
	/// CancelButton, so Escape triggers it. Both buttons carry a DialogResult, so clicking either
	/// closes the modal dialog with that result.
	/// </summary>
	private void InitializeComponent()
	{
		this.chordSecondKeyComboBox = new System.Windows.Forms.ComboBox();
		this.resultTextBox = new System.Windows.Forms.TextBox();
		this.chordSecondModifierComboBox = new System.Windows.Forms.ComboBox();
		this.firstModifierComboBox = new System.Windows.Forms.ComboBox();
		this.chordFirstKeyComboBox = new System.Windows.Forms.ComboBox();
		this.secondModifierComboBox = new System.Windows.Forms.ComboBox();
		this.chordFirstModifierComboBox = new System.Windows.Forms.ComboBox();
		this.keyComboBox = new System.Windows.Forms.ComboBox();
		this.separatorLabel1 = new System.Windows.Forms.Label();
		this.chordRadioButton = new System.Windows.Forms.RadioButton();
		this.separatorLabel2 = new System.Windows.Forms.Label();
		this.singleRadioButton = new System.Windows.Forms.RadioButton();
		this.separatorLabel3 = new System.Windows.Forms.Label();
		this.separatorLabel4 = new System.Windows.Forms.Label();
		this.separatorLabel5 = new System.Windows.Forms.Label();
		this.titleLabel = new System.Windows.Forms.Label();
		this.contentPanel = new System.Windows.Forms.Panel();
		this.hintLabel = new System.Windows.Forms.Label();
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.footerPanel = new System.Windows.Forms.Panel();
		this.contentPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// chordSecondKeyComboBox
		// 
		this.chordSecondKeyComboBox.BackColor = System.Drawing.SystemColors.Control;
		this.chordSecondKeyComboBox.DropDownHeight = IntConstants.Get(129);
		this.chordSecondKeyComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.chordSecondKeyComboBox.DropDownWidth = IntConstants.Get(111);
		this.chordSecondKeyComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.chordSecondKeyComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.chordSecondKeyComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.chordSecondKeyComboBox.Location = new System.Drawing.Point(IntConstants.Get(130), IntConstants.Get(122));
		this.chordSecondKeyComboBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.chordSecondKeyComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.chordSecondKeyComboBox.Name = EmbeddedResourceLoader.GetDataValue(15429);
		this.chordSecondKeyComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.chordSecondKeyComboBox.TabIndex = IntConstants.Get(12);
		this.chordSecondKeyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnChordSecondKeyChanged);
		// 
		// resultTextBox
		// 
		this.resultTextBox.Anchor = (System.Windows.Forms.AnchorStyles)IntConstants.Get(9);
		this.resultTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.resultTextBox.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(4), (System.Drawing.FontStyle)IntConstants.Get(0), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.resultTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.resultTextBox.Location = new System.Drawing.Point(IntConstants.Get(32), IntConstants.Get(111));
		this.resultTextBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.resultTextBox.Name = EmbeddedResourceLoader.GetDataValue(15787);
		this.resultTextBox.ReadOnly = IntConstants.Get(1) != 0;
		this.resultTextBox.Size = new System.Drawing.Size(IntConstants.Get(132), IntConstants.Get(13));
		this.resultTextBox.TabIndex = IntConstants.Get(63);
		// 
		// chordSecondModifierComboBox
		// 
		this.chordSecondModifierComboBox.BackColor = System.Drawing.SystemColors.Control;
		this.chordSecondModifierComboBox.DropDownHeight = IntConstants.Get(129);
		this.chordSecondModifierComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.chordSecondModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.chordSecondModifierComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.chordSecondModifierComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.chordSecondModifierComboBox.Location = new System.Drawing.Point(IntConstants.Get(133), IntConstants.Get(122));
		this.chordSecondModifierComboBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.chordSecondModifierComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.chordSecondModifierComboBox.Name = EmbeddedResourceLoader.GetDataValue(15807);
		this.chordSecondModifierComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.chordSecondModifierComboBox.TabIndex = IntConstants.Get(4);
		this.chordSecondModifierComboBox.SelectedValueChanged += new System.EventHandler(this.OnChordSecondModifierChanged);
		// 
		// firstModifierComboBox
		// 
		this.firstModifierComboBox.BackColor = System.Drawing.SystemColors.Control;
		this.firstModifierComboBox.DropDownHeight = IntConstants.Get(129);
		this.firstModifierComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.firstModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.firstModifierComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.firstModifierComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.firstModifierComboBox.Location = new System.Drawing.Point(IntConstants.Get(71), IntConstants.Get(134));
		this.firstModifierComboBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.firstModifierComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.firstModifierComboBox.Name = EmbeddedResourceLoader.GetDataValue(15759);
		this.firstModifierComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.firstModifierComboBox.TabIndex = IntConstants.Get(22);
		this.firstModifierComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFirstModifierChanged);
		// 
		// chordFirstKeyComboBox
		// 
		this.chordFirstKeyComboBox.BackColor = System.Drawing.SystemColors.Control;
		this.chordFirstKeyComboBox.DropDownHeight = IntConstants.Get(129);
		this.chordFirstKeyComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.chordFirstKeyComboBox.DropDownWidth = IntConstants.Get(111);
		this.chordFirstKeyComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.chordFirstKeyComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.chordFirstKeyComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.chordFirstKeyComboBox.Location = new System.Drawing.Point(IntConstants.Get(116), IntConstants.Get(122));
		this.chordFirstKeyComboBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.chordFirstKeyComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.chordFirstKeyComboBox.Name = EmbeddedResourceLoader.GetDataValue(15775);
		this.chordFirstKeyComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.chordFirstKeyComboBox.TabIndex = IntConstants.Get(5);
		this.chordFirstKeyComboBox.SelectedValueChanged += new System.EventHandler(this.OnChordFirstKeyChanged);
		// 
		// secondModifierComboBox
		// 
		this.secondModifierComboBox.BackColor = System.Drawing.SystemColors.Control;
		this.secondModifierComboBox.DropDownHeight = IntConstants.Get(129);
		this.secondModifierComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.secondModifierComboBox.DropDownWidth = IntConstants.Get(114);
		this.secondModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.secondModifierComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.secondModifierComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.secondModifierComboBox.Location = new System.Drawing.Point(IntConstants.Get(116), IntConstants.Get(134));
		this.secondModifierComboBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.secondModifierComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.secondModifierComboBox.Name = EmbeddedResourceLoader.GetDataValue(15766);
		this.secondModifierComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.secondModifierComboBox.TabIndex = IntConstants.Get(18);
		this.secondModifierComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSecondModifierChanged);
		// 
		// chordFirstModifierComboBox
		// 
		this.chordFirstModifierComboBox.DropDownHeight = IntConstants.Get(129);
		this.chordFirstModifierComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.chordFirstModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.chordFirstModifierComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.chordFirstModifierComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.chordFirstModifierComboBox.Location = new System.Drawing.Point(IntConstants.Get(71), IntConstants.Get(122));
		this.chordFirstModifierComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.chordFirstModifierComboBox.Name = EmbeddedResourceLoader.GetDataValue(15846);
		this.chordFirstModifierComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.chordFirstModifierComboBox.TabIndex = IntConstants.Get(1);
		this.chordFirstModifierComboBox.SelectedValueChanged += new System.EventHandler(this.OnChordFirstModifierChanged);
		// 
		// keyComboBox
		// 
		this.keyComboBox.BackColor = System.Drawing.SystemColors.Control;
		this.keyComboBox.DropDownHeight = IntConstants.Get(129);
		this.keyComboBox.DropDownStyle = (System.Windows.Forms.ComboBoxStyle)IntConstants.Get(5);
		this.keyComboBox.DropDownWidth = IntConstants.Get(111);
		this.keyComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this.keyComboBox.FormattingEnabled = IntConstants.Get(1) != 0;
		this.keyComboBox.IntegralHeight = IntConstants.Get(0) != 0;
		this.keyComboBox.Location = new System.Drawing.Point(IntConstants.Get(133), IntConstants.Get(134));
		this.keyComboBox.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.keyComboBox.MaxDropDownItems = IntConstants.Get(131);
		this.keyComboBox.Name = EmbeddedResourceLoader.GetDataValue(15862);
		this.keyComboBox.Size = new System.Drawing.Size(IntConstants.Get(114), IntConstants.Get(13));
		this.keyComboBox.TabIndex = IntConstants.Get(126);
		this.keyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnKeyChanged);
		// 
		// separatorLabel1
		// 
		this.separatorLabel1.AutoSize = IntConstants.Get(1) != 0;
		this.separatorLabel1.BackColor = System.Drawing.SystemColors.Control;
		this.separatorLabel1.FlatStyle = (System.Windows.Forms.FlatStyle)IntConstants.Get(0);
		this.separatorLabel1.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(0), (System.Drawing.FontStyle)IntConstants.Get(1), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.separatorLabel1.Location = new System.Drawing.Point(IntConstants.Get(135), IntConstants.Get(88));
		this.separatorLabel1.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5), IntConstants.Get(0), IntConstants.Get(5), IntConstants.Get(0));
		this.separatorLabel1.Name = EmbeddedResourceLoader.GetDataValue(15817);
		this.separatorLabel1.Size = new System.Drawing.Size(IntConstants.Get(62), IntConstants.Get(9));
		this.separatorLabel1.TabIndex = IntConstants.Get(116);
		this.separatorLabel1.Text = EmbeddedResourceLoader.GetDataValue(15814);
		// 
		// chordRadioButton
		// 
		this.chordRadioButton.AutoSize = IntConstants.Get(1) != 0;
		this.chordRadioButton.Checked = IntConstants.Get(1) != 0;
		this.chordRadioButton.Location = new System.Drawing.Point(IntConstants.Get(32), IntConstants.Get(123));
		this.chordRadioButton.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.chordRadioButton.Name = EmbeddedResourceLoader.GetDataValue(15808);
		this.chordRadioButton.Size = new System.Drawing.Size(IntConstants.Get(62), IntConstants.Get(9));
		this.chordRadioButton.TabIndex = IntConstants.Get(0);
		this.chordRadioButton.TabStop = IntConstants.Get(1) != 0;
		this.chordRadioButton.UseVisualStyleBackColor = IntConstants.Get(1) != 0;
		this.chordRadioButton.CheckedChanged += new System.EventHandler(this.OnModeChanged);
		// 
		// separatorLabel2
		// 
		this.separatorLabel2.AutoSize = IntConstants.Get(1) != 0;
		this.separatorLabel2.BackColor = System.Drawing.SystemColors.Control;
		this.separatorLabel2.FlatStyle = (System.Windows.Forms.FlatStyle)IntConstants.Get(0);
		this.separatorLabel2.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(0), (System.Drawing.FontStyle)IntConstants.Get(1), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.separatorLabel2.Location = new System.Drawing.Point(IntConstants.Get(136), IntConstants.Get(88));
		this.separatorLabel2.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5), IntConstants.Get(0), IntConstants.Get(5), IntConstants.Get(0));
		this.separatorLabel2.Name = EmbeddedResourceLoader.GetDataValue(15832);
		this.separatorLabel2.Size = new System.Drawing.Size(IntConstants.Get(32), IntConstants.Get(9));
		this.separatorLabel2.TabIndex = IntConstants.Get(117);
		this.separatorLabel2.Text = EmbeddedResourceLoader.GetDataValue(15825);
		// 
		// singleRadioButton
		// 
		this.singleRadioButton.AutoSize = IntConstants.Get(1) != 0;
		this.singleRadioButton.Location = new System.Drawing.Point(IntConstants.Get(32), IntConstants.Get(137));
		this.singleRadioButton.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.singleRadioButton.Name = EmbeddedResourceLoader.GetDataValue(15827);
		this.singleRadioButton.Size = new System.Drawing.Size(IntConstants.Get(62), IntConstants.Get(9));
		this.singleRadioButton.TabIndex = IntConstants.Get(11);
		this.singleRadioButton.UseVisualStyleBackColor = IntConstants.Get(1) != 0;
		// 
		// separatorLabel3
		// 
		this.separatorLabel3.AutoSize = IntConstants.Get(1) != 0;
		this.separatorLabel3.BackColor = System.Drawing.SystemColors.Control;
		this.separatorLabel3.FlatStyle = (System.Windows.Forms.FlatStyle)IntConstants.Get(0);
		this.separatorLabel3.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(0), (System.Drawing.FontStyle)IntConstants.Get(1), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.separatorLabel3.Location = new System.Drawing.Point(IntConstants.Get(138), IntConstants.Get(88));
		this.separatorLabel3.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5), IntConstants.Get(0), IntConstants.Get(5), IntConstants.Get(0));
		this.separatorLabel3.Name = EmbeddedResourceLoader.GetDataValue(15656);
		this.separatorLabel3.Size = new System.Drawing.Size(IntConstants.Get(62), IntConstants.Get(9));
		this.separatorLabel3.TabIndex = IntConstants.Get(111);
		this.separatorLabel3.Text = EmbeddedResourceLoader.GetDataValue(15814);
		// 
		// separatorLabel4
		// 
		this.separatorLabel4.AutoSize = IntConstants.Get(1) != 0;
		this.separatorLabel4.BackColor = System.Drawing.SystemColors.Control;
		this.separatorLabel4.FlatStyle = (System.Windows.Forms.FlatStyle)IntConstants.Get(0);
		this.separatorLabel4.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(0), (System.Drawing.FontStyle)IntConstants.Get(1), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.separatorLabel4.Location = new System.Drawing.Point(IntConstants.Get(139), IntConstants.Get(140));
		this.separatorLabel4.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5), IntConstants.Get(0), IntConstants.Get(5), IntConstants.Get(0));
		this.separatorLabel4.Name = EmbeddedResourceLoader.GetDataValue(15649);
		this.separatorLabel4.Size = new System.Drawing.Size(IntConstants.Get(62), IntConstants.Get(9));
		this.separatorLabel4.TabIndex = IntConstants.Get(141);
		this.separatorLabel4.Text = EmbeddedResourceLoader.GetDataValue(15814);
		// 
		// separatorLabel5
		// 
		this.separatorLabel5.AutoSize = IntConstants.Get(1) != 0;
		this.separatorLabel5.BackColor = System.Drawing.SystemColors.Control;
		this.separatorLabel5.FlatStyle = (System.Windows.Forms.FlatStyle)IntConstants.Get(0);
		this.separatorLabel5.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(0), (System.Drawing.FontStyle)IntConstants.Get(1), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.separatorLabel5.Location = new System.Drawing.Point(IntConstants.Get(135), IntConstants.Get(140));
		this.separatorLabel5.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5), IntConstants.Get(0), IntConstants.Get(5), IntConstants.Get(0));
		this.separatorLabel5.Name = EmbeddedResourceLoader.GetDataValue(15678);
		this.separatorLabel5.Size = new System.Drawing.Size(IntConstants.Get(62), IntConstants.Get(9));
		this.separatorLabel5.TabIndex = IntConstants.Get(73);
		this.separatorLabel5.Text = EmbeddedResourceLoader.GetDataValue(15814);
		// 
		// titleLabel
		// 
		this.titleLabel.AutoSize = IntConstants.Get(1) != 0;
		this.titleLabel.Location = new System.Drawing.Point(IntConstants.Get(63), IntConstants.Get(47));
		this.titleLabel.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5), IntConstants.Get(0), IntConstants.Get(5), IntConstants.Get(0));
		this.titleLabel.Name = EmbeddedResourceLoader.GetDataValue(15671);
		this.titleLabel.Size = new System.Drawing.Size(IntConstants.Get(142), IntConstants.Get(9));
		this.titleLabel.TabIndex = IntConstants.Get(143);
		this.titleLabel.Text = EmbeddedResourceLoader.GetDataValue(15644);
		// 
		// contentPanel
		// 
		this.contentPanel.Controls.Add(this.hintLabel);
		this.contentPanel.Controls.Add(this.cancelButton);
		this.contentPanel.Controls.Add(this.okButton);
		this.contentPanel.Controls.Add(this.titleLabel);
		this.contentPanel.Controls.Add(this.separatorLabel5);
		this.contentPanel.Controls.Add(this.separatorLabel4);
		this.contentPanel.Controls.Add(this.separatorLabel3);
		this.contentPanel.Controls.Add(this.singleRadioButton);
		this.contentPanel.Controls.Add(this.separatorLabel2);
		this.contentPanel.Controls.Add(this.chordRadioButton);
		this.contentPanel.Controls.Add(this.separatorLabel1);
		this.contentPanel.Controls.Add(this.keyComboBox);
		this.contentPanel.Controls.Add(this.chordFirstModifierComboBox);
		this.contentPanel.Controls.Add(this.secondModifierComboBox);
		this.contentPanel.Controls.Add(this.chordFirstKeyComboBox);
		this.contentPanel.Controls.Add(this.firstModifierComboBox);
		this.contentPanel.Controls.Add(this.chordSecondModifierComboBox);
		this.contentPanel.Controls.Add(this.resultTextBox);
		this.contentPanel.Controls.Add(this.chordSecondKeyComboBox);
		this.contentPanel.Dock = (System.Windows.Forms.DockStyle)IntConstants.Get(11);
		this.contentPanel.Location = new System.Drawing.Point(IntConstants.Get(0), IntConstants.Get(0));
		this.contentPanel.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.contentPanel.Name = EmbeddedResourceLoader.GetDataValue(15716);
		this.contentPanel.Size = new System.Drawing.Size(IntConstants.Get(144), IntConstants.Get(145));
		this.contentPanel.TabIndex = IntConstants.Get(146);
		// 
		// hintLabel
		// 
		this.hintLabel.BackColor = System.Drawing.Color.White;
		this.hintLabel.BorderStyle = (System.Windows.Forms.BorderStyle)IntConstants.Get(1);
		this.hintLabel.Font = new System.Drawing.Font(EmbeddedResourceLoader.GetDataValue(15452), IntConstants.GetFloat(0), (System.Drawing.FontStyle)IntConstants.Get(0), (System.Drawing.GraphicsUnit)IntConstants.Get(4), (byte)IntConstants.Get(48));
		this.hintLabel.ForeColor = System.Drawing.Color.DarkRed;
		this.hintLabel.Location = new System.Drawing.Point(IntConstants.Get(32), IntConstants.Get(147));
		this.hintLabel.Name = EmbeddedResourceLoader.GetDataValue(15741);
		this.hintLabel.Size = new System.Drawing.Size(IntConstants.Get(148), IntConstants.Get(149));
		this.hintLabel.TabIndex = IntConstants.Get(150);
		this.hintLabel.Text = EmbeddedResourceLoader.GetDataValue(15738);
		this.hintLabel.TextAlign = (System.Drawing.ContentAlignment)IntConstants.Get(46);
		// 
		// cancelButton
		// 
		this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)IntConstants.Get(47);
		this.cancelButton.DialogResult = (System.Windows.Forms.DialogResult)IntConstants.Get(5);
		this.cancelButton.Location = new System.Drawing.Point(IntConstants.Get(151), IntConstants.Get(152));
		this.cancelButton.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.cancelButton.Name = EmbeddedResourceLoader.GetDataValue(15708);
		this.cancelButton.Size = new System.Drawing.Size(IntConstants.Get(81), IntConstants.Get(52));
		this.cancelButton.TabIndex = IntConstants.Get(32);
		this.cancelButton.Text = EmbeddedResourceLoader.GetDataValue(15702);
		this.cancelButton.UseVisualStyleBackColor = IntConstants.Get(1) != 0;
		// 
		// okButton
		// 
		this.okButton.Anchor = (System.Windows.Forms.AnchorStyles)IntConstants.Get(47);
		this.okButton.DialogResult = (System.Windows.Forms.DialogResult)IntConstants.Get(1);
		this.okButton.Location = new System.Drawing.Point(IntConstants.Get(153), IntConstants.Get(152));
		this.okButton.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.okButton.Name = EmbeddedResourceLoader.GetDataValue(16047);
		this.okButton.Size = new System.Drawing.Size(IntConstants.Get(81), IntConstants.Get(52));
		this.okButton.TabIndex = IntConstants.Get(47);
		this.okButton.Text = EmbeddedResourceLoader.GetDataValue(16037);
		this.okButton.UseVisualStyleBackColor = IntConstants.Get(1) != 0;
		// 
		// footerPanel
		// 
		this.footerPanel.BackColor = System.Drawing.Color.FromArgb(IntConstants.Get(0), IntConstants.Get(19), IntConstants.Get(20));
		this.footerPanel.Dock = (System.Windows.Forms.DockStyle)IntConstants.Get(5);
		this.footerPanel.Location = new System.Drawing.Point(IntConstants.Get(0), IntConstants.Get(148));
		this.footerPanel.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.footerPanel.Name = EmbeddedResourceLoader.GetDataValue(16038);
		this.footerPanel.Size = new System.Drawing.Size(IntConstants.Get(144), IntConstants.Get(11));
		this.footerPanel.TabIndex = IntConstants.Get(154);
		// 
		// SelectionDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(IntConstants.GetFloat(1), IntConstants.GetFloat(2));
		this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)IntConstants.Get(1);
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(IntConstants.Get(144), IntConstants.Get(145));
		this.Controls.Add(this.footerPanel);
		this.Controls.Add(this.contentPanel);
		this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle)IntConstants.Get(11);
		this.KeyPreview = IntConstants.Get(1) != 0;
		this.Margin = new System.Windows.Forms.Padding(IntConstants.Get(5));
		this.Name = EmbeddedResourceLoader.GetDataValue(16063);
		this.StartPosition = (System.Windows.Forms.FormStartPosition)IntConstants.Get(1);
		this.Text = EmbeddedResourceLoader.GetDataValue(16050);
		this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
		this.contentPanel.ResumeLayout(IntConstants.Get(0) != 0);
		this.contentPanel.PerformLayout();
		this.ResumeLayout(IntConstants.Get(0) != 0);
	}

	#endregion
}
