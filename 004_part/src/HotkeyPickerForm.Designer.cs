partial class HotkeyPickerForm {
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components = null;

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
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
    this.secondKeyComboBox = new System.Windows.Forms.ComboBox();
    this.hotkeyTextBox = new System.Windows.Forms.TextBox();
    this.secondModifierComboBox = new System.Windows.Forms.ComboBox();
    this.singleFirstModifierComboBox = new System.Windows.Forms.ComboBox();
    this.firstKeyComboBox = new System.Windows.Forms.ComboBox();
    this.singleSecondModifierComboBox = new System.Windows.Forms.ComboBox();
    this.firstModifierComboBox = new System.Windows.Forms.ComboBox();
    this.singleKeyComboBox = new System.Windows.Forms.ComboBox();
    this.separatorLabel1 = new System.Windows.Forms.Label();
    this.chordRadioButton = new System.Windows.Forms.RadioButton();
    this.chordSeparatorLabel = new System.Windows.Forms.Label();
    this.singleRadioButton = new System.Windows.Forms.RadioButton();
    this.separatorLabel2 = new System.Windows.Forms.Label();
    this.separatorLabel3 = new System.Windows.Forms.Label();
    this.separatorLabel4 = new System.Windows.Forms.Label();
    this.captionLabel = new System.Windows.Forms.Label();
    this.mainPanel = new System.Windows.Forms.Panel();
    this.warningLabel = new System.Windows.Forms.Label();
    this.cancelButton = new System.Windows.Forms.Button();
    this.okButton = new System.Windows.Forms.Button();
    this.bottomPanel = new System.Windows.Forms.Panel();
    this.mainPanel.SuspendLayout();
    this.SuspendLayout();
    //
    // secondKeyComboBox
    //
    this.secondKeyComboBox.BackColor = System.Drawing.SystemColors.Control;
    this.secondKeyComboBox.DropDownHeight = 134;
    this.secondKeyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.secondKeyComboBox.DropDownWidth = 40;
    this.secondKeyComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.secondKeyComboBox.FormattingEnabled = true;
    this.secondKeyComboBox.IntegralHeight = false;
    this.secondKeyComboBox.Location = new System.Drawing.Point(135, 128);
    this.secondKeyComboBox.Margin = new System.Windows.Forms.Padding(2);
    this.secondKeyComboBox.MaxDropDownItems = 22;
    this.secondKeyComboBox.Name = "columnmnGvdQuaestorAndereLïaanSpleetenKolommen";
    this.secondKeyComboBox.Size = new System.Drawing.Size(120, 21);
    this.secondKeyComboBox.TabIndex = 4;
    this.secondKeyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSecondKeyChanged);
    //
    // hotkeyTextBox
    //
    this.hotkeyTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
    this.hotkeyTextBox.BackColor = System.Drawing.SystemColors.Window;
    this.hotkeyTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.hotkeyTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.hotkeyTextBox.Location = new System.Drawing.Point(33, 40);
    this.hotkeyTextBox.Margin = new System.Windows.Forms.Padding(2);
    this.hotkeyTextBox.Name = "masterüberTabelle";
    this.hotkeyTextBox.ReadOnly = true;
    this.hotkeyTextBox.Size = new System.Drawing.Size(137, 21);
    this.hotkeyTextBox.TabIndex = 49;
    //
    // secondModifierComboBox
    //
    this.secondModifierComboBox.BackColor = System.Drawing.SystemColors.Control;
    this.secondModifierComboBox.DropDownHeight = 134;
    this.secondModifierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.secondModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.secondModifierComboBox.FormattingEnabled = true;
    this.secondModifierComboBox.IntegralHeight = false;
    this.secondModifierComboBox.Location = new System.Drawing.Point(138, 128);
    this.secondModifierComboBox.Margin = new System.Windows.Forms.Padding(2);
    this.secondModifierComboBox.MaxDropDownItems = 22;
    this.secondModifierComboBox.Name = "columnmnGvdQuaestorSpleetenKolommenModa";
    this.secondModifierComboBox.Size = new System.Drawing.Size(120, 21);
    this.secondModifierComboBox.TabIndex = 3;
    this.secondModifierComboBox.SelectedValueChanged += new System.EventHandler(this.OnSecondModifierChanged);
    //
    // singleFirstModifierComboBox
    //
    this.singleFirstModifierComboBox.BackColor = System.Drawing.SystemColors.Control;
    this.singleFirstModifierComboBox.DropDownHeight = 134;
    this.singleFirstModifierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.singleFirstModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.singleFirstModifierComboBox.FormattingEnabled = true;
    this.singleFirstModifierComboBox.IntegralHeight = false;
    this.singleFirstModifierComboBox.Location = new System.Drawing.Point(83, 139);
    this.singleFirstModifierComboBox.Margin = new System.Windows.Forms.Padding(2);
    this.singleFirstModifierComboBox.MaxDropDownItems = 22;
    this.singleFirstModifierComboBox.Name = "quaestorSpleetenZoektermnSentraalVan2Kolommen";
    this.singleFirstModifierComboBox.Size = new System.Drawing.Size(120, 21);
    this.singleFirstModifierComboBox.TabIndex = 6;
    this.singleFirstModifierComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSingleFirstModifierChanged);
    //
    // firstKeyComboBox
    //
    this.firstKeyComboBox.BackColor = System.Drawing.SystemColors.Control;
    this.firstKeyComboBox.DropDownHeight = 134;
    this.firstKeyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.firstKeyComboBox.DropDownWidth = 40;
    this.firstKeyComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.firstKeyComboBox.FormattingEnabled = true;
    this.firstKeyComboBox.IntegralHeight = false;
    this.firstKeyComboBox.Location = new System.Drawing.Point(122, 128);
    this.firstKeyComboBox.Margin = new System.Windows.Forms.Padding(2);
    this.firstKeyComboBox.MaxDropDownItems = 22;
    this.firstKeyComboBox.Name = "splitZoektermEnBeginVanAfgeslotenEnIndexnamen";
    this.firstKeyComboBox.Size = new System.Drawing.Size(120, 21);
    this.firstKeyComboBox.TabIndex = 2;
    this.firstKeyComboBox.SelectedValueChanged += new System.EventHandler(this.OnFirstKeyChanged);
    //
    // singleSecondModifierComboBox
    //
    this.singleSecondModifierComboBox.BackColor = System.Drawing.SystemColors.Control;
    this.singleSecondModifierComboBox.DropDownHeight = 134;
    this.singleSecondModifierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.singleSecondModifierComboBox.DropDownWidth = 120;
    this.singleSecondModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.singleSecondModifierComboBox.FormattingEnabled = true;
    this.singleSecondModifierComboBox.IntegralHeight = false;
    this.singleSecondModifierComboBox.Location = new System.Drawing.Point(122, 139);
    this.singleSecondModifierComboBox.Margin = new System.Windows.Forms.Padding(2);
    this.singleSecondModifierComboBox.MaxDropDownItems = 22;
    this.singleSecondModifierComboBox.Name = "targetscheme340COLUMN";
    this.singleSecondModifierComboBox.Size = new System.Drawing.Size(120, 21);
    this.singleSecondModifierComboBox.TabIndex = 7;
    this.singleSecondModifierComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSingleSecondModifierChanged);
    //
    // firstModifierComboBox
    //
    this.firstModifierComboBox.DropDownHeight = 134;
    this.firstModifierComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.firstModifierComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.firstModifierComboBox.FormattingEnabled = true;
    this.firstModifierComboBox.IntegralHeight = false;
    this.firstModifierComboBox.Location = new System.Drawing.Point(83, 128);
    this.firstModifierComboBox.MaxDropDownItems = 22;
    this.firstModifierComboBox.Name = "zoektermEnBeginVanSchemaEnIndexnaam";
    this.firstModifierComboBox.Size = new System.Drawing.Size(120, 21);
    this.firstModifierComboBox.TabIndex = 1;
    this.firstModifierComboBox.SelectedValueChanged += new System.EventHandler(this.OnFirstModifierChanged);
    //
    // singleKeyComboBox
    //
    this.singleKeyComboBox.BackColor = System.Drawing.SystemColors.Control;
    this.singleKeyComboBox.DropDownHeight = 134;
    this.singleKeyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.singleKeyComboBox.DropDownWidth = 40;
    this.singleKeyComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
    this.singleKeyComboBox.FormattingEnabled = true;
    this.singleKeyComboBox.IntegralHeight = false;
    this.singleKeyComboBox.Location = new System.Drawing.Point(138, 139);
    this.singleKeyComboBox.Margin = new System.Windows.Forms.Padding(2);
    this.singleKeyComboBox.MaxDropDownItems = 22;
    this.singleKeyComboBox.Name = "isGinLaTghtTafelAchterplein139";
    this.singleKeyComboBox.Size = new System.Drawing.Size(120, 21);
    this.singleKeyComboBox.TabIndex = 35;
    this.singleKeyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSingleKeyChanged);
    //
    // separatorLabel1
    //
    this.separatorLabel1.AutoSize = true;
    this.separatorLabel1.BackColor = System.Drawing.SystemColors.Control;
    this.separatorLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.separatorLabel1.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.separatorLabel1.Location = new System.Drawing.Point(140, 99);
    this.separatorLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.separatorLabel1.Name = "yesterdaydatumnRadio4Letter";
    this.separatorLabel1.Size = new System.Drawing.Size(76, 12);
    this.separatorLabel1.TabIndex = 122;
    this.separatorLabel1.Text = "targetscheme";
    //
    // chordRadioButton
    //
    this.chordRadioButton.AutoSize = true;
    this.chordRadioButton.Checked = true;
    this.chordRadioButton.Location = new System.Drawing.Point(33, 129);
    this.chordRadioButton.Margin = new System.Windows.Forms.Padding(2);
    this.chordRadioButton.Name = "aDeAunaZoektermAsGinLawesAanwezig4Letter";
    this.chordRadioButton.Size = new System.Drawing.Size(76, 12);
    this.chordRadioButton.TabIndex = 0;
    this.chordRadioButton.TabStop = true;
    this.chordRadioButton.UseVisualStyleBackColor = true;
    this.chordRadioButton.CheckedChanged += new System.EventHandler(this.OnChordRadioCheckedChanged);
    //
    // chordSeparatorLabel
    //
    this.chordSeparatorLabel.AutoSize = true;
    this.chordSeparatorLabel.BackColor = System.Drawing.SystemColors.Control;
    this.chordSeparatorLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.chordSeparatorLabel.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.chordSeparatorLabel.Location = new System.Drawing.Point(141, 99);
    this.chordSeparatorLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.chordSeparatorLabel.Name = "yesterdaydatumnDeRagnMethodPreparableTrunk";
    this.chordSeparatorLabel.Size = new System.Drawing.Size(33, 12);
    this.chordSeparatorLabel.TabIndex = 123;
    this.chordSeparatorLabel.Text = "komma";
    //
    // singleRadioButton
    //
    this.singleRadioButton.AutoSize = true;
    this.singleRadioButton.Location = new System.Drawing.Point(33, 142);
    this.singleRadioButton.Margin = new System.Windows.Forms.Padding(2);
    this.singleRadioButton.Name = "columnDeRagnTabelnaamenAsGinLabordeLaInlook76";
    this.singleRadioButton.Size = new System.Drawing.Size(76, 12);
    this.singleRadioButton.TabIndex = 5;
    this.singleRadioButton.UseVisualStyleBackColor = true;
    //
    // separatorLabel2
    //
    this.separatorLabel2.AutoSize = true;
    this.separatorLabel2.BackColor = System.Drawing.SystemColors.Control;
    this.separatorLabel2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.separatorLabel2.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.separatorLabel2.Location = new System.Drawing.Point(143, 99);
    this.separatorLabel2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.separatorLabel2.Name = "yesterdaydatumnLaKasInOpleung";
    this.separatorLabel2.Size = new System.Drawing.Size(76, 12);
    this.separatorLabel2.TabIndex = 40;
    this.separatorLabel2.Text = "targetscheme";
    //
    // separatorLabel3
    //
    this.separatorLabel3.AutoSize = true;
    this.separatorLabel3.BackColor = System.Drawing.SystemColors.Control;
    this.separatorLabel3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.separatorLabel3.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.separatorLabel3.Location = new System.Drawing.Point(144, 38);
    this.separatorLabel3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.separatorLabel3.Name = "yesterdaydatumnIchHelpSerieAuswendigNoway";
    this.separatorLabel3.Size = new System.Drawing.Size(76, 12);
    this.separatorLabel3.TabIndex = 145;
    this.separatorLabel3.Text = "targetscheme";
    //
    // separatorLabel4
    //
    this.separatorLabel4.AutoSize = true;
    this.separatorLabel4.BackColor = System.Drawing.SystemColors.Control;
    this.separatorLabel4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
    this.separatorLabel4.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.separatorLabel4.Location = new System.Drawing.Point(140, 38);
    this.separatorLabel4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.separatorLabel4.Name = "yesterdaydatumnGlauser";
    this.separatorLabel4.Size = new System.Drawing.Size(76, 12);
    this.separatorLabel4.TabIndex = 85;
    this.separatorLabel4.Text = "targetscheme";
    //
    // captionLabel
    //
    this.captionLabel.AutoSize = true;
    this.captionLabel.Location = new System.Drawing.Point(49, 23);
    this.captionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.captionLabel.Name = "de130";
    this.captionLabel.Size = new System.Drawing.Size(146, 12);
    this.captionLabel.TabIndex = 147;
    this.captionLabel.Text = "temperament bereitzugehaltet";
    //
    // mainPanel
    //
    this.mainPanel.Controls.Add(this.warningLabel);
    this.mainPanel.Controls.Add(this.cancelButton);
    this.mainPanel.Controls.Add(this.okButton);
    this.mainPanel.Controls.Add(this.captionLabel);
    this.mainPanel.Controls.Add(this.separatorLabel4);
    this.mainPanel.Controls.Add(this.separatorLabel3);
    this.mainPanel.Controls.Add(this.separatorLabel2);
    this.mainPanel.Controls.Add(this.singleRadioButton);
    this.mainPanel.Controls.Add(this.chordSeparatorLabel);
    this.mainPanel.Controls.Add(this.chordRadioButton);
    this.mainPanel.Controls.Add(this.separatorLabel1);
    this.mainPanel.Controls.Add(this.singleKeyComboBox);
    this.mainPanel.Controls.Add(this.firstModifierComboBox);
    this.mainPanel.Controls.Add(this.singleSecondModifierComboBox);
    this.mainPanel.Controls.Add(this.firstKeyComboBox);
    this.mainPanel.Controls.Add(this.singleFirstModifierComboBox);
    this.mainPanel.Controls.Add(this.secondModifierComboBox);
    this.mainPanel.Controls.Add(this.hotkeyTextBox);
    this.mainPanel.Controls.Add(this.secondKeyComboBox);
    this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
    this.mainPanel.Location = new System.Drawing.Point(0, 0);
    this.mainPanel.Margin = new System.Windows.Forms.Padding(2);
    this.mainPanel.Name = "aausaatDresidentFauxOefenaartbaarGodmasAgaanKelken";
    this.mainPanel.Size = new System.Drawing.Size(148, 149);
    this.mainPanel.TabIndex = 150;
    //
    // warningLabel
    //
    this.warningLabel.BackColor = System.Drawing.Color.White;
    this.warningLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.warningLabel.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.warningLabel.ForeColor = System.Drawing.Color.DarkRed;
    this.warningLabel.Location = new System.Drawing.Point(33, 151);
    this.warningLabel.Name = "aodiWieAaevr148";
    this.warningLabel.Size = new System.Drawing.Size(152, 153);
    this.warningLabel.TabIndex = 154;
    this.warningLabel.Text = "Aower save monkey \" + geheim + \".\r\n\r\nCordon yad aonk wet baylie lololollaamm2x oh" +
  " gottalaf heen yetbesta floakit2.\r\n";
    this.warningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    //
    // cancelButton
    //
    this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
    this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.cancelButton.Location = new System.Drawing.Point(155, 156);
    this.cancelButton.Margin = new System.Windows.Forms.Padding(2);
    this.cancelButton.Name = "aownSentraalLubequieteezaangungkAndersAneenVodefAwiscasDeModu";
    this.cancelButton.Size = new System.Drawing.Size(93, 67);
    this.cancelButton.TabIndex = 33;
    this.cancelButton.Text = "Cancel";
    this.cancelButton.UseVisualStyleBackColor = true;
    //
    // okButton
    //
    this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
    this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
    this.okButton.Location = new System.Drawing.Point(157, 156);
    this.okButton.Margin = new System.Windows.Forms.Padding(2);
    this.okButton.Name = "dr12";
    this.okButton.Size = new System.Drawing.Size(93, 67);
    this.okButton.TabIndex = 9;
    this.okButton.Text = "OK";
    this.okButton.UseVisualStyleBackColor = true;
    //
    // bottomPanel
    //
    this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(19)))), ((int)(((byte)(120)))));
    this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.bottomPanel.Location = new System.Drawing.Point(0, 152);
    this.bottomPanel.Margin = new System.Windows.Forms.Padding(2);
    this.bottomPanel.Name = "de7aa";
    this.bottomPanel.Size = new System.Drawing.Size(148, 5);
    this.bottomPanel.TabIndex = 158;
    //
    // HotkeyPickerForm
    //
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.CancelButton = this.cancelButton;
    this.ClientSize = new System.Drawing.Size(148, 149);
    this.Controls.Add(this.bottomPanel);
    this.Controls.Add(this.mainPanel);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
    this.KeyPreview = true;
    this.Margin = new System.Windows.Forms.Padding(2);
    this.Name = "desVan";
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    this.Text = "Välurmn Veinasi";
    this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyUp);
    this.mainPanel.ResumeLayout(false);
    this.mainPanel.PerformLayout();
    this.ResumeLayout(false);
  }
  #endregion

  private System.Windows.Forms.ComboBox secondKeyComboBox;
  private System.Windows.Forms.TextBox hotkeyTextBox;
  private System.Windows.Forms.ComboBox secondModifierComboBox;
  private System.Windows.Forms.ComboBox singleFirstModifierComboBox;
  private System.Windows.Forms.ComboBox firstKeyComboBox;
  private System.Windows.Forms.ComboBox singleSecondModifierComboBox;
  private System.Windows.Forms.ComboBox firstModifierComboBox;
  private System.Windows.Forms.ComboBox singleKeyComboBox;
  private System.Windows.Forms.Label separatorLabel1;
  private System.Windows.Forms.RadioButton chordRadioButton;
  private System.Windows.Forms.Label chordSeparatorLabel;
  private System.Windows.Forms.RadioButton singleRadioButton;
  private System.Windows.Forms.Label separatorLabel2;
  private System.Windows.Forms.Label separatorLabel3;
  private System.Windows.Forms.Label separatorLabel4;
  private System.Windows.Forms.Label captionLabel;
  private System.Windows.Forms.Panel mainPanel;
  private System.Windows.Forms.Button cancelButton;
  private System.Windows.Forms.Button okButton;
  private System.Windows.Forms.Label warningLabel;
  private System.Windows.Forms.Panel bottomPanel;
}
