/*
 * Shows an options page bound to the shared ExcelExport settings instance. The constructor builds
 * the controls, sets the base form's LocalSettings to that instance, and then copies each stored
 * value into its control. ApplySettings writes the control values back and returns whatever the
 * base ApplySettings returns. The fast-save checkbox switches the folder box and browse button on
 * and off, both on load and whenever it is toggled. The four shortcut links work differently: each
 * one writes its new shortcut into the settings instance as soon as the picker returns OK, not
 * when ApplySettings runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

internal sealed class ExcelExportOptionsPage : frmSSMSToolsPackBaseForm
{
	private IContainer components;

	private CheckBox chkOpenFilesWhenDone;

	private CheckBox chkClosePleaseWait;

	private Label lblTimeout;

	private TextBox txtExportFolder;

	private CheckBox chkFastSaveGridResults;

	private Button btnSelectFolder;

	private NumericUpDown nmrMaxRowsPerExcelFile;

	private CheckBox chkEnabled;

	private CheckBox chkExportBinaryData;

	private Label label3;

	private CheckBox chkReplaceNullWithNullText;

	private LinkLabel llbAllCellsGridPerFileShortcut;

	private Label lblAllCellsGridPerFile;

	private Label lblSelectedCellsGridPerSheet;

	private LinkLabel llbSelectedCellsGridPerSheetShortcut;

	private Label lblSelectedCellsGridPerFile;

	private LinkLabel llbSelectedCellsGridPerFileShortcut;

	private Label lblAllCellsGridPerSheet;

	private LinkLabel llbAllCellsGridPerSheetShortcut;

	private Label lblHotKeyAssignementInfo1;

	private CheckBox chkCreateExcelTable;

	public ExcelExportOptionsPage()
	{
		InitializeComponent();
		// InitializeComponent runs first so every control, including the CheckedChanged wiring,
		// exists before InitializeDialog writes values into them.
		base.LocalSettings = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance();
		InitializeDialog();
	}
	private void InitializeDialog()
	{
		chkEnabled.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().Enabled;
		chkClosePleaseWait.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ClosePleaseWait;
		chkOpenFilesWhenDone.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().OpenExportedExcelFiles;
		chkExportBinaryData.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ExportBinaryData;
		chkFastSaveGridResults.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().FastSaveGridResults;
		// Setting Checked raises CheckedChanged only when the value changes. A stored false leaves
		// the designer default unchanged, so these explicit assignments keep the folder controls
		// in step either way.
		btnSelectFolder.Enabled = chkFastSaveGridResults.Checked;
		chkReplaceNullWithNullText.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ReplaceNullWithNullText;
		txtExportFolder.Enabled = chkFastSaveGridResults.Checked;
		txtExportFolder.Text = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().FastSaveGridResultsFolder;
		// The stored value must lie within the designer range of 100000 to 1048576, or
		// NumericUpDown rejects the assignment with an exception.
		nmrMaxRowsPerExcelFile.Value = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().MaxRowsPerExcelFile;
		chkCreateExcelTable.Checked = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().CreateExcelTable;
		// An empty stored shortcut leaves the designer placeholder "[?]" on the link.
		if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerFileShortcut != "")
		{
			llbAllCellsGridPerFileShortcut.Text = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerFileShortcut;
		}
		if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerSheetShortcut != "")
		{
			llbAllCellsGridPerSheetShortcut.Text = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerSheetShortcut;
		}
		if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerFileShortcut != "")
		{
			llbSelectedCellsGridPerFileShortcut.Text = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerFileShortcut;
		}
		if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerSheetShortcut != "")
		{
			llbSelectedCellsGridPerSheetShortcut.Text = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerSheetShortcut;
		}
	}

	protected override bool ApplySettings()
	{
		// Fast save with no folder is switched off before anything is stored, so
		// FastSaveGridResults is never saved as true with an empty folder. For example, checked
		// with a blank text box saves false, and the uncheck also disables the folder controls
		// through CheckedChanged.
		if (chkFastSaveGridResults.Checked && txtExportFolder.Text == "")
		{
			chkFastSaveGridResults.Checked = false;
		}
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().Enabled = chkEnabled.Checked;
		// The control's bounds keep this cast between 100000 and 1048576.
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().MaxRowsPerExcelFile = (int)nmrMaxRowsPerExcelFile.Value;
		// The folder text is stored even when fast save is off, so it is still there if fast save
		// is turned on later.
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().FastSaveGridResultsFolder = txtExportFolder.Text;
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().FastSaveGridResults = chkFastSaveGridResults.Checked;
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().OpenExportedExcelFiles = chkOpenFilesWhenDone.Checked;
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ClosePleaseWait = chkClosePleaseWait.Checked;
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ExportBinaryData = chkExportBinaryData.Checked;
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().CreateExcelTable = chkCreateExcelTable.Checked;
		SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ReplaceNullWithNullText = chkReplaceNullWithNullText.Checked;
		return base.ApplySettings();
	}

	private void btnSelectFolder_Click(object sender, EventArgs e)
	{
		using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
		// The dialog starts at LastUsedFolder, not at the path currently in the text box.
		// Cancelling leaves the text box unchanged.
		folderBrowserDialog.SelectedPath = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().LastUsedFolder;
		folderBrowserDialog.Description = StringTable.GetString(71210);
		folderBrowserDialog.ShowNewFolderButton = true;
		if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
		{
			txtExportFolder.Text = folderBrowserDialog.SelectedPath;
		}
	}

	private void chkFastSaveGridResults_CheckedChanged(object sender, EventArgs e)
	{
		// This handler is only wired to chkFastSaveGridResults, so the cast always finds a
		// CheckBox.
		bool isChecked = (sender as CheckBox).Checked;
		btnSelectFolder.Enabled = isChecked;
		txtExportFolder.Enabled = isChecked;
	}

	/// <summary>
	/// Passes the row's label text (including its trailing tab) and the currently stored shortcut
	/// to the picker. On OK the link text and the settings instance are updated at once, so the
	/// change is kept even if the page's apply path never runs.
	/// </summary>
	private void btnSelectAllCellsGridPerFileShortcut_Click(object sender, LinkLabelLinkClickedEventArgs e)
	{
		using frmSelectShortcut frmSelectShortcut = new frmSelectShortcut(lblAllCellsGridPerFile.Text, SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerFileShortcut);
		if (frmSelectShortcut.ShowDialog() == DialogResult.OK)
		{
			llbAllCellsGridPerFileShortcut.Text = frmSelectShortcut.SelectedShortcut;
			SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerFileShortcut = frmSelectShortcut.SelectedShortcut;
		}
	}

	/// <summary>
	/// Same flow as the per-file handler, for the all-cells per-sheet shortcut.
	/// </summary>
	private void btnSelectAllCellsGridPerSheetShortcut_Click(object sender, LinkLabelLinkClickedEventArgs e)
	{
		using frmSelectShortcut frmSelectShortcut = new frmSelectShortcut(lblAllCellsGridPerSheet.Text, SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerSheetShortcut);
		if (frmSelectShortcut.ShowDialog() == DialogResult.OK)
		{
			llbAllCellsGridPerSheetShortcut.Text = frmSelectShortcut.SelectedShortcut;
			SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().AllCellsGridPerSheetShortcut = frmSelectShortcut.SelectedShortcut;
		}
	}

	/// <summary>
	/// Same flow, for the selected-cells per-file shortcut.
	/// </summary>
	private void btnSelectedCellsGridPerFileShortcut_Click(object sender, LinkLabelLinkClickedEventArgs e)
	{
		using frmSelectShortcut frmSelectShortcut = new frmSelectShortcut(lblSelectedCellsGridPerFile.Text, SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerFileShortcut);
		if (frmSelectShortcut.ShowDialog() == DialogResult.OK)
		{
			llbSelectedCellsGridPerFileShortcut.Text = frmSelectShortcut.SelectedShortcut;
			SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerFileShortcut = frmSelectShortcut.SelectedShortcut;
		}
	}

	/// <summary>
	/// Same flow, for the selected-cells per-sheet shortcut.
	/// </summary>
	private void btnSelectedCellsGridPerSheetShortcut_Click(object sender, LinkLabelLinkClickedEventArgs e)
	{
		using frmSelectShortcut frmSelectShortcut = new frmSelectShortcut(lblSelectedCellsGridPerSheet.Text, SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerSheetShortcut);
		if (frmSelectShortcut.ShowDialog() == DialogResult.OK)
		{
			llbSelectedCellsGridPerSheetShortcut.Text = frmSelectShortcut.SelectedShortcut;
			SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().SelectedCellsGridPerSheetShortcut = frmSelectShortcut.SelectedShortcut;
		}
	}

	/// <summary>
	/// Disposes the component container when one exists, then lets the base form release its own
	/// resources.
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
	/// Builds the layout and wires the events. The numeric box gets its range 100000 to 1048576 and
	/// a default of 500000, which InitializeDialog then overwrites with the stored value. BeginInit
	/// and EndInit bracket its setup so Value is checked against the final bounds. Calling
	/// SetChildIndex(…, 0) for each control in turn leaves the last one called,
	/// chkCreateExcelTable, at the front of the z-order.
	/// </summary>
	private void InitializeComponent()
	{
		chkOpenFilesWhenDone = new System.Windows.Forms.CheckBox();
		chkClosePleaseWait = new System.Windows.Forms.CheckBox();
		lblTimeout = new System.Windows.Forms.Label();
		chkFastSaveGridResults = new System.Windows.Forms.CheckBox();
		txtExportFolder = new System.Windows.Forms.TextBox();
		btnSelectFolder = new System.Windows.Forms.Button();
		label3 = new System.Windows.Forms.Label();
		nmrMaxRowsPerExcelFile = new System.Windows.Forms.NumericUpDown();
		chkExportBinaryData = new System.Windows.Forms.CheckBox();
		chkEnabled = new System.Windows.Forms.CheckBox();
		chkReplaceNullWithNullText = new System.Windows.Forms.CheckBox();
		llbAllCellsGridPerFileShortcut = new System.Windows.Forms.LinkLabel();
		lblAllCellsGridPerFile = new System.Windows.Forms.Label();
		lblSelectedCellsGridPerSheet = new System.Windows.Forms.Label();
		llbSelectedCellsGridPerSheetShortcut = new System.Windows.Forms.LinkLabel();
		lblSelectedCellsGridPerFile = new System.Windows.Forms.Label();
		llbSelectedCellsGridPerFileShortcut = new System.Windows.Forms.LinkLabel();
		lblAllCellsGridPerSheet = new System.Windows.Forms.Label();
		llbAllCellsGridPerSheetShortcut = new System.Windows.Forms.LinkLabel();
		lblHotKeyAssignementInfo1 = new System.Windows.Forms.Label();
		chkCreateExcelTable = new System.Windows.Forms.CheckBox();
		((System.ComponentModel.ISupportInitialize)nmrMaxRowsPerExcelFile).BeginInit();
		SuspendLayout();
		chkEnabled.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		chkEnabled.AutoSize = true;
		chkEnabled.BackColor = System.Drawing.SystemColors.Control;
		chkEnabled.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		chkEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
		chkEnabled.Location = new System.Drawing.Point(755, 16);
		chkEnabled.Name = "chkEnabled";
		chkEnabled.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
		chkEnabled.Size = new System.Drawing.Size(70, 23);
		chkEnabled.TabIndex = 74;
		chkEnabled.Text = "Enabled";
		chkEnabled.UseVisualStyleBackColor = false;
		chkOpenFilesWhenDone.AutoSize = true;
		chkOpenFilesWhenDone.Location = new System.Drawing.Point(23, 283);
		chkOpenFilesWhenDone.Name = "chkOpenFilesWhenDone";
		chkOpenFilesWhenDone.Size = new System.Drawing.Size(179, 23);
		chkOpenFilesWhenDone.TabIndex = 16;
		chkOpenFilesWhenDone.Text = "Open exported Excel files";
		chkOpenFilesWhenDone.UseVisualStyleBackColor = true;
		chkClosePleaseWait.AutoSize = true;
		chkClosePleaseWait.Location = new System.Drawing.Point(23, 333);
		chkClosePleaseWait.Name = "chkClosePleaseWait";
		chkClosePleaseWait.Size = new System.Drawing.Size(260, 23);
		chkClosePleaseWait.TabIndex = 22;
		chkClosePleaseWait.Text = "Close Please wait window when done";
		chkClosePleaseWait.UseVisualStyleBackColor = true;
		lblTimeout.AutoSize = true;
		lblTimeout.Location = new System.Drawing.Point(270, 44);
		lblTimeout.Name = "lblTimeout";
		lblTimeout.Size = new System.Drawing.Size(85, 17);
		lblTimeout.TabIndex = 95;
		lblTimeout.Text = "rows per file";
		txtExportFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		txtExportFolder.Location = new System.Drawing.Point(23, 62);
		txtExportFolder.Name = "txtExportFolder";
		txtExportFolder.Size = new System.Drawing.Size(774, 22);
		txtExportFolder.TabIndex = 4;
		chkFastSaveGridResults.AutoSize = true;
		chkFastSaveGridResults.Location = new System.Drawing.Point(23, 36);
		chkFastSaveGridResults.Name = "chkFastSaveGridResults";
		chkFastSaveGridResults.Size = new System.Drawing.Size(696, 23);
		chkFastSaveGridResults.TabIndex = 1;
		chkFastSaveGridResults.Text = "Fast save Grid Results to this Export folder (this will overwrite existing files, if passing maximum allowed rows per Excel file [1,048,575])";
		chkFastSaveGridResults.UseVisualStyleBackColor = true;
		chkFastSaveGridResults.CheckedChanged += chkFastSaveGridResults_CheckedChanged;
		btnSelectFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		btnSelectFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		btnSelectFolder.FlatAppearance.BorderSize = 0;
		btnSelectFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
		btnSelectFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
		btnSelectFolder.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 2);
		btnSelectFolder.Location = new System.Drawing.Point(803, 87);
		btnSelectFolder.Name = "btnSelectFolder";
		btnSelectFolder.Size = new System.Drawing.Size(34, 34);
		btnSelectFolder.TabIndex = 17;
		btnSelectFolder.Text = "4";
		btnSelectFolder.UseVisualStyleBackColor = true;
		btnSelectFolder.Click += btnSelectFolder_Click;
		nmrMaxRowsPerExcelFile.Increment = new decimal(new int[4] { 1, 0, 0, 0 });
		nmrMaxRowsPerExcelFile.Location = new System.Drawing.Point(23, 37);
		nmrMaxRowsPerExcelFile.Maximum = new decimal(new int[4] { 1048576, 0, 0, 0 });
		nmrMaxRowsPerExcelFile.Minimum = new decimal(new int[4] { 100000, 0, 0, 0 });
		nmrMaxRowsPerExcelFile.Name = "nmrMaxRowsPerExcelFile";
		nmrMaxRowsPerExcelFile.Size = new System.Drawing.Size(240, 22);
		nmrMaxRowsPerExcelFile.TabIndex = 0;
		nmrMaxRowsPerExcelFile.Value = new decimal(new int[4] { 500000, 0, 0, 0 });
		chkExportBinaryData.AutoSize = true;
		chkExportBinaryData.Location = new System.Drawing.Point(23, 175);
		chkExportBinaryData.Name = "chkExportBinaryData";
		chkExportBinaryData.Size = new System.Drawing.Size(222, 23);
		chkExportBinaryData.TabIndex = 3;
		chkExportBinaryData.Text = "Export binary data columns";
		chkExportBinaryData.UseVisualStyleBackColor = true;
		label3.AutoSize = true;
		label3.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 2);
		label3.Location = new System.Drawing.Point(25, 508);
		label3.Name = "label3";
		label3.Size = new System.Drawing.Size(157, 20);
		label3.TabIndex = 68;
		label3.Text = "Keyboard shortcuts";
		chkReplaceNullWithNullText.AutoSize = true;
		chkReplaceNullWithNullText.Location = new System.Drawing.Point(23, 155);
		chkReplaceNullWithNullText.Name = "chkReplaceNullWithNullText";
		chkReplaceNullWithNullText.Size = new System.Drawing.Size(236, 23);
		chkReplaceNullWithNullText.TabIndex = 2;
		chkReplaceNullWithNullText.Text = "Replace NULL with (NULL) text";
		chkReplaceNullWithNullText.UseVisualStyleBackColor = true;
		llbAllCellsGridPerFileShortcut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
		llbAllCellsGridPerFileShortcut.AutoSize = true;
		llbAllCellsGridPerFileShortcut.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 2);
		llbAllCellsGridPerFileShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
		llbAllCellsGridPerFileShortcut.LinkArea = new System.Windows.Forms.LinkArea(0, 11);
		llbAllCellsGridPerFileShortcut.LinkColor = System.Drawing.SystemColors.ControlText;
		llbAllCellsGridPerFileShortcut.Location = new System.Drawing.Point(218, 534);
		llbAllCellsGridPerFileShortcut.Name = "llbAllCellsGridPerFileShortcut";
		llbAllCellsGridPerFileShortcut.Size = new System.Drawing.Size(16, 21);
		llbAllCellsGridPerFileShortcut.TabIndex = 26;
		llbAllCellsGridPerFileShortcut.TabStop = true;
		llbAllCellsGridPerFileShortcut.Text = "[?]";
		llbAllCellsGridPerFileShortcut.UseCompatibleTextRendering = true;
		llbAllCellsGridPerFileShortcut.LinkClicked += btnSelectAllCellsGridPerFileShortcut_Click;
		lblAllCellsGridPerFile.AutoSize = true;
		lblAllCellsGridPerFile.Location = new System.Drawing.Point(25, 536);
		lblAllCellsGridPerFile.Name = "lblAllCellsGridPerFile";
		lblAllCellsGridPerFile.Size = new System.Drawing.Size(201, 17);
		lblAllCellsGridPerFile.TabIndex = 271;
		lblAllCellsGridPerFile.Text = "All cells Grid per File\t";
		lblSelectedCellsGridPerSheet.AutoSize = true;
		lblSelectedCellsGridPerSheet.Location = new System.Drawing.Point(25, 575);
		lblSelectedCellsGridPerSheet.Name = "lblSelectedCellsGridPerSheet";
		lblSelectedCellsGridPerSheet.Size = new System.Drawing.Size(219, 17);
		lblSelectedCellsGridPerSheet.TabIndex = 343;
		lblSelectedCellsGridPerSheet.Text = "Selected cells Grid per Sheet";
		llbSelectedCellsGridPerSheetShortcut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
		llbSelectedCellsGridPerSheetShortcut.AutoSize = true;
		llbSelectedCellsGridPerSheetShortcut.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 2);
		llbSelectedCellsGridPerSheetShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
		llbSelectedCellsGridPerSheetShortcut.LinkArea = new System.Windows.Forms.LinkArea(0, 11);
		llbSelectedCellsGridPerSheetShortcut.LinkColor = System.Drawing.SystemColors.ControlText;
		llbSelectedCellsGridPerSheetShortcut.Location = new System.Drawing.Point(218, 573);
		llbSelectedCellsGridPerSheetShortcut.Name = "llbSelectedCellsGridPerSheetShortcut";
		llbSelectedCellsGridPerSheetShortcut.Size = new System.Drawing.Size(16, 21);
		llbSelectedCellsGridPerSheetShortcut.TabIndex = 32;
		llbSelectedCellsGridPerSheetShortcut.TabStop = true;
		llbSelectedCellsGridPerSheetShortcut.Text = "[?]";
		llbSelectedCellsGridPerSheetShortcut.UseCompatibleTextRendering = true;
		llbSelectedCellsGridPerSheetShortcut.LinkClicked += btnSelectedCellsGridPerSheetShortcut_Click;
		lblSelectedCellsGridPerFile.AutoSize = true;
		lblSelectedCellsGridPerFile.Location = new System.Drawing.Point(25, 614);
		lblSelectedCellsGridPerFile.Name = "lblSelectedCellsGridPerFile";
		lblSelectedCellsGridPerFile.Size = new System.Drawing.Size(209, 17);
		lblSelectedCellsGridPerFile.TabIndex = 255;
		lblSelectedCellsGridPerFile.Text = "Selected cells Grid per File";
		llbSelectedCellsGridPerFileShortcut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
		llbSelectedCellsGridPerFileShortcut.AutoSize = true;
		llbSelectedCellsGridPerFileShortcut.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 2);
		llbSelectedCellsGridPerFileShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
		llbSelectedCellsGridPerFileShortcut.LinkArea = new System.Windows.Forms.LinkArea(0, 11);
		llbSelectedCellsGridPerFileShortcut.LinkColor = System.Drawing.SystemColors.ControlText;
		llbSelectedCellsGridPerFileShortcut.Location = new System.Drawing.Point(218, 612);
		llbSelectedCellsGridPerFileShortcut.Name = "llbSelectedCellsGridPerFileShortcut";
		llbSelectedCellsGridPerFileShortcut.Size = new System.Drawing.Size(16, 21);
		llbSelectedCellsGridPerFileShortcut.TabIndex = 29;
		llbSelectedCellsGridPerFileShortcut.TabStop = true;
		llbSelectedCellsGridPerFileShortcut.Text = "[?]";
		llbSelectedCellsGridPerFileShortcut.UseCompatibleTextRendering = true;
		llbSelectedCellsGridPerFileShortcut.LinkClicked += btnSelectedCellsGridPerFileShortcut_Click;
		lblAllCellsGridPerSheet.AutoSize = true;
		lblAllCellsGridPerSheet.Location = new System.Drawing.Point(25, 655);
		lblAllCellsGridPerSheet.Name = "lblAllCellsGridPerSheet";
		lblAllCellsGridPerSheet.Size = new System.Drawing.Size(187, 17);
		lblAllCellsGridPerSheet.TabIndex = 412;
		lblAllCellsGridPerSheet.Text = "All cells Grid per Sheet";
		llbAllCellsGridPerSheetShortcut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
		llbAllCellsGridPerSheetShortcut.AutoSize = true;
		llbAllCellsGridPerSheetShortcut.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 2);
		llbAllCellsGridPerSheetShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
		llbAllCellsGridPerSheetShortcut.LinkArea = new System.Windows.Forms.LinkArea(0, 11);
		llbAllCellsGridPerSheetShortcut.LinkColor = System.Drawing.SystemColors.ControlText;
		llbAllCellsGridPerSheetShortcut.Location = new System.Drawing.Point(218, 653);
		llbAllCellsGridPerSheetShortcut.Name = "llbAllCellsGridPerSheetShortcut";
		llbAllCellsGridPerSheetShortcut.Size = new System.Drawing.Size(16, 21);
		llbAllCellsGridPerSheetShortcut.TabIndex = 35;
		llbAllCellsGridPerSheetShortcut.TabStop = true;
		llbAllCellsGridPerSheetShortcut.Text = "[?]";
		llbAllCellsGridPerSheetShortcut.UseCompatibleTextRendering = true;
		llbAllCellsGridPerSheetShortcut.LinkClicked += btnSelectAllCellsGridPerSheetShortcut_Click;
		lblHotKeyAssignementInfo1.AutoSize = true;
		lblHotKeyAssignementInfo1.Location = new System.Drawing.Point(25, 118);
		lblHotKeyAssignementInfo1.Name = "lblHotKeyAssignementInfo1";
		lblHotKeyAssignementInfo1.Size = new System.Drawing.Size(155, 17);
		lblHotKeyAssignementInfo1.TabIndex = 421;
		lblHotKeyAssignementInfo1.Text = "Result grid copy mode";
		chkCreateExcelTable.AutoSize = true;
		chkCreateExcelTable.Location = new System.Drawing.Point(23, 697);
		chkCreateExcelTable.Name = "chkCreateExcelTable";
		chkCreateExcelTable.Size = new System.Drawing.Size(172, 23);
		chkCreateExcelTable.TabIndex = 232;
		chkCreateExcelTable.Text = "Create Excel table";
		chkCreateExcelTable.UseVisualStyleBackColor = true;
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 17f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(836, 746);
		base.Controls.Add(chkCreateExcelTable);
		base.Controls.Add(lblHotKeyAssignementInfo1);
		base.Controls.Add(llbAllCellsGridPerSheetShortcut);
		base.Controls.Add(lblAllCellsGridPerSheet);
		base.Controls.Add(lblSelectedCellsGridPerSheet);
		base.Controls.Add(llbSelectedCellsGridPerSheetShortcut);
		base.Controls.Add(lblSelectedCellsGridPerFile);
		base.Controls.Add(llbSelectedCellsGridPerFileShortcut);
		base.Controls.Add(lblAllCellsGridPerFile);
		base.Controls.Add(llbAllCellsGridPerFileShortcut);
		base.Controls.Add(chkReplaceNullWithNullText);
		base.Controls.Add(label3);
		base.Controls.Add(chkEnabled);
		base.Controls.Add(chkExportBinaryData);
		base.Controls.Add(chkOpenFilesWhenDone);
		base.Controls.Add(nmrMaxRowsPerExcelFile);
		base.Controls.Add(btnSelectFolder);
		base.Controls.Add(txtExportFolder);
		base.Controls.Add(chkFastSaveGridResults);
		base.Controls.Add(chkClosePleaseWait);
		base.Controls.Add(lblTimeout);
		base.Name = "frmExcelExportSettings";
		Text = "Excel export";
		base.Controls.SetChildIndex(chkEnabled, 0);
		base.Controls.SetChildIndex(chkClosePleaseWait, 0);
		base.Controls.SetChildIndex(lblTimeout, 0);
		base.Controls.SetChildIndex(txtExportFolder, 0);
		base.Controls.SetChildIndex(chkFastSaveGridResults, 0);
		base.Controls.SetChildIndex(btnSelectFolder, 0);
		base.Controls.SetChildIndex(nmrMaxRowsPerExcelFile, 0);
		base.Controls.SetChildIndex(chkOpenFilesWhenDone, 0);
		base.Controls.SetChildIndex(chkExportBinaryData, 0);
		base.Controls.SetChildIndex(label3, 0);
		base.Controls.SetChildIndex(chkReplaceNullWithNullText, 0);
		base.Controls.SetChildIndex(llbAllCellsGridPerFileShortcut, 0);
		base.Controls.SetChildIndex(lblAllCellsGridPerFile, 0);
		base.Controls.SetChildIndex(llbSelectedCellsGridPerSheetShortcut, 0);
		base.Controls.SetChildIndex(lblSelectedCellsGridPerSheet, 0);
		base.Controls.SetChildIndex(llbSelectedCellsGridPerFileShortcut, 0);
		base.Controls.SetChildIndex(lblSelectedCellsGridPerFile, 0);
		base.Controls.SetChildIndex(llbAllCellsGridPerSheetShortcut, 0);
		base.Controls.SetChildIndex(lblAllCellsGridPerSheet, 0);
		base.Controls.SetChildIndex(lblHotKeyAssignementInfo1, 0);
		base.Controls.SetChildIndex(chkCreateExcelTable, 0);
		((System.ComponentModel.ISupportInitialize)nmrMaxRowsPerExcelFile).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
