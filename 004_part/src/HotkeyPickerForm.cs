/*
 * Builds a hotkey string in a dialog, either as one key with up to two optional modifiers or as a
 * two-step chord, and shows it in the read-only box that Hotkey returns. The constructor fills the
 * combo boxes first and only then calls SetHotkey, because setting SelectedItem only selects
 * values already in a box's list. Each combo change handler calls UpdateHotkey, which rebuilds the
 * text from what the boxes show. Parts are joined with "." and the two chord halves with "]_".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public partial class HotkeyPickerForm : Form {
  /// <summary>
  /// Filled once by FillComboBoxes and copied into each key list.
  /// </summary>
  private List<string> keyNames;

  public HotkeyPickerForm(string caption, string hotkey) {
    InitializeComponent();
    FillComboBoxes();
    SetHotkey(caption, hotkey);
  }

  /// <summary>
  /// An empty hotkey makes SetHotkey stop after setting the caption, so the boxes keep their first
  /// entries.
  /// </summary>
  public HotkeyPickerForm(string caption)
    : this(caption, "") {

  }

  public string Hotkey {
    get {
      return hotkeyTextBox.Text;
    }
  }

  public string Caption {
    get { return captionLabel.Text; }
  }

  /// <summary>
  /// KeyPreview is set in the designer, so the form sees Escape even when a combo box has focus.
  /// </summary>
  private void OnFormKeyUp(object sender, KeyEventArgs e) {
    Keys key = e.KeyCode;
    if (key == Keys.Escape) {
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }
  }

  private void SetHotkey(string caption, string hotkey) {
    captionLabel.Text = caption;
    if (hotkey == "")
      return;
    // Newlines are removed before splitting so they cannot end up inside a key name.
    hotkey = hotkey.Replace(Environment.NewLine, "");
    // Example: "Control.A]_Shift.B" splits into "Control.A" and "Shift.B", which go to the first
    // and second modifier/key pairs.
    if (hotkey.Contains("]_")) {
      string[] chords = hotkey.Split(new[] { "]_" }, StringSplitOptions.None);
      string[] parts = null;
      if (chords.Length == 1) {
        parts = chords[0].Split('.');
        firstModifierComboBox.SelectedItem = parts[0];
        firstKeyComboBox.SelectedItem = parts[1];
      } else {
        parts = chords[0].Split('.');
        firstModifierComboBox.SelectedItem = parts[0];
        firstKeyComboBox.SelectedItem = parts[1];
        parts = chords[1].Split('.');
        secondModifierComboBox.SelectedItem = parts[0];
        secondKeyComboBox.SelectedItem = parts[1];
      }
      SetChordMode(true);
    } else {
      // "F5" has one part and is only a key, "Shift.F5" adds one modifier, and "Control.Shift.F5"
      // fills both modifiers.
      string[] parts = hotkey.Split('.');
      if (parts.Length == 1) {
        singleKeyComboBox.SelectedItem = parts[0];
      } else if (parts.Length == 2) {
        singleFirstModifierComboBox.SelectedItem = parts[0];
        singleKeyComboBox.SelectedItem = parts[1];
      } else {
        singleFirstModifierComboBox.SelectedItem = parts[0];
        singleSecondModifierComboBox.SelectedItem = parts[1];
        singleKeyComboBox.SelectedItem = parts[2];
      }
      SetChordMode(false);
    }
    // The text is rebuilt from the selections rather than copied from the input.
    UpdateHotkey();
  }

  /// <summary>
  /// Single-mode lists start with an empty entry so modifiers and key may be left blank, while
  /// chord lists do not, so each chord part always has a value. Each box gets its own new list,
  /// because boxes bound to the same list object share one current position.
  /// </summary>
  private void FillComboBoxes() {
    keyNames = GetKeyNames();

    singleSecondModifierComboBox.DataSource = GetModifierList(true);
    secondKeyComboBox.DataSource = GetKeyList(false);
    firstModifierComboBox.DataSource = GetModifierList(false);
    secondModifierComboBox.DataSource = GetModifierList(false);
    singleKeyComboBox.DataSource = GetKeyList(true);
    singleFirstModifierComboBox.DataSource = GetModifierList(true);
    firstKeyComboBox.DataSource = GetKeyList(false);
  }

  /// <summary>
  /// Digits through letters and F1–F12 come first in enum order, and the other chosen keys follow,
  /// sorted by name. The switch compares values, so alias names with the same value are added too.
  /// </summary>
  private List<string> GetKeyNames() {
    List<string> mainKeyNames = new List<string>();
    List<string> otherKeyNames = new List<string>();
    foreach (string name in Enum.GetNames(typeof(Keys))) {
      int code = (int)Enum.Parse(typeof(Keys), name);
      var key = (Keys)code;
      if ((code >= (int)Keys.D0 && code <= (int)Keys.Z) || (code >= (int)Keys.F1 && code <= (int)Keys.F12)) {
        mainKeyNames.Add(name);
        continue;
      }
      switch (key) {
        case Keys.Left:
        case Keys.Right:
        case Keys.Space:
        case Keys.Up:
        case Keys.Down:
        case Keys.Home:
        case Keys.End:
        case Keys.PageDown:
        case Keys.Insert:
        case Keys.Delete:
        case Keys.Oemcomma:
        case Keys.OemPeriod:
        case Keys.OemMinus:
        case Keys.Oemplus:
        case Keys.OemQuestion:
        case Keys.Oemtilde:
        case Keys.Back:
        case Keys.Tab:
        case Keys.Escape:
          otherKeyNames.Add(name);
          continue;
      }
      if (name == "NumPad2" || name == "Equals" || name == "PageUp")
        otherKeyNames.Add(name);
    }
    mainKeyNames.AddRange(otherKeyNames.OrderBy(name => name));
    return mainKeyNames;
  }

  private List<string> GetKeyList(bool withEmptyEntry) {
    List<string> list = new List<string>();

    if (withEmptyEntry) {
      list.Add("");
    }

    list.AddRange(keyNames);
    return list;
  }

  private List<string> GetModifierList(bool withEmptyEntry) {
    List<string> list = new List<string>();

    if (withEmptyEntry) {
      list.Add("");
    }

    list.Add(Keys.Control.ToString());
    list.Add(Keys.Shift.ToString());
    list.Add(Keys.Alt.ToString());
    return list;
  }

  /// <summary>
  /// Assigning chordRadioButton.Checked raises OnChordRadioCheckedChanged when the value changes,
  /// which calls this method again and then UpdateHotkey.
  /// </summary>
  private void SetChordMode(bool chord) {
    secondKeyComboBox.Enabled = chordRadioButton.Checked = chord;
    firstKeyComboBox.Enabled = chord;
    secondModifierComboBox.Enabled = chord;
    firstModifierComboBox.Enabled = chord;

    singleRadioButton.Checked = !chord;
    singleKeyComboBox.Enabled = !chord;
    singleSecondModifierComboBox.Enabled = !chord;
    singleFirstModifierComboBox.Enabled = !chord;
  }

  /// <summary>
  /// Example: chord boxes Control, A, Shift, B give "Control.A]_Shift.B". In single mode, key F5
  /// with modifiers Control and Shift gives "Control.Shift.F5". Empty modifiers are skipped, and
  /// prepending the second modifier before the first leaves the first in front.
  /// </summary>
  private void UpdateHotkey() {
    if (chordRadioButton.Checked) {
      hotkeyTextBox.Text = firstModifierComboBox.Text
                  + "."
                  + firstKeyComboBox.Text
                  + "]_"
                  + secondModifierComboBox.Text
                  + "."
                  + secondKeyComboBox.Text;
      return;
    }
    string hotkey = singleKeyComboBox.Text;
    if (singleSecondModifierComboBox.Text != "") {
      hotkey = singleSecondModifierComboBox.Text + "." + hotkey;
    }
    if (singleFirstModifierComboBox.Text != "") {
      hotkey = singleFirstModifierComboBox.Text + "." + hotkey;
    }
    hotkeyTextBox.Text = hotkey;
  }

  /// <summary>
  /// Only the chord button has this handler. Checking the single button unchecks it, which also
  /// lands here with Checked false.
  /// </summary>
  private void OnChordRadioCheckedChanged(object sender, EventArgs e) {
    SetChordMode((sender as RadioButton).Checked);
    UpdateHotkey();
  }

  private void OnFirstModifierChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }

  private void OnFirstKeyChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }

  private void OnSecondModifierChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }

  private void OnSecondKeyChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }

  private void OnSingleFirstModifierChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }

  private void OnSingleSecondModifierChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }

  private void OnSingleKeyChanged(object sender, EventArgs e) {
    UpdateHotkey();
  }
}
