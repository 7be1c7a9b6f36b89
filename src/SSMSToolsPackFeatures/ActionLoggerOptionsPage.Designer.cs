using System;

partial class ActionLoggerOptionsPage
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.tabControl1 = new System.Windows.Forms.TabControl();
        this.tabPage_LoggerSettings = new System.Windows.Forms.TabPage();
        this.grpLogExclusions = new System.Windows.Forms.GroupBox();
        this.lblExclusionString02 = new System.Windows.Forms.Label();
        this.lblExclusionInfo = new System.Windows.Forms.Label();
        this.txtLogExclusionIdentifier = new System.Windows.Forms.TextBox();
        this.lblExclusionString01 = new System.Windows.Forms.Label();
        this.chkEnableExclusions = new System.Windows.Forms.CheckBox();
        this.grpWindowHistory = new System.Windows.Forms.GroupBox();
        this.lblRestoreTabSessionShortCutDesc = new System.Windows.Forms.Label();
        this.lblhistoryShortcutDesc = new System.Windows.Forms.Label();
        this.lblRestoreTabSessionShortCut = new System.Windows.Forms.LinkLabel();
        this.lblOpenHistoryShortCut = new System.Windows.Forms.LinkLabel();
        this.lblOpenHistoryShortCutDesc = new System.Windows.Forms.Label();
        this.lblhistoryShortcut = new System.Windows.Forms.LinkLabel();
        this.grpLogCleanUp = new System.Windows.Forms.GroupBox();
        this.lblInfoDisabled = new System.Windows.Forms.Label();
        this.chkDeleteLogFiles = new System.Windows.Forms.CheckBox();
        this.pnlLoggerSettings = new System.Windows.Forms.Panel();
        this.radDeleteLogFilesTimeUnitDays = new System.Windows.Forms.RadioButton();
        this.radDeleteLogFilesTimeUnitHours = new System.Windows.Forms.RadioButton();
        this.radDeleteLogFilesTimeUnitMinutes = new System.Windows.Forms.RadioButton();
        this.numDeleteLogFilesValue = new System.Windows.Forms.NumericUpDown();
        this.grpDayCount = new System.Windows.Forms.GroupBox();
        this.numDaysBeforeToday = new System.Windows.Forms.NumericUpDown();
        this.lblDaysBeforeCleanupRange = new System.Windows.Forms.Label();
        this.numDeleteLogFilesMaxLOC = new System.Windows.Forms.NumericUpDown();
        this.numDaysAfterToday = new System.Windows.Forms.NumericUpDown();
        this.label10 = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.grpWindowHistoryGUI = new System.Windows.Forms.GroupBox();
        this.chkEnableCurrentWindowHistory = new System.Windows.Forms.CheckBox();
        this.txtWindowHistoryRowHeight = new System.Windows.Forms.TextBox();
        this.chkShowOnFirstSQLWindowActivation = new System.Windows.Forms.CheckBox();
        this.label2 = new System.Windows.Forms.Label();
        this.tabPage_LogFileSettings = new System.Windows.Forms.TabPage();
        this.btnPickLogInsertFilePath = new System.Windows.Forms.Button();
        this.txtFileSaveMainPath = new System.Windows.Forms.TextBox();
        this.lblFileSaveMainPath = new System.Windows.Forms.Label();
        this.txtFileSaveInterval = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.trbFileSaveInterval = new System.Windows.Forms.TrackBar();
        this.label4 = new System.Windows.Forms.Label();
        this.cbxFileSaveEnabled = new System.Windows.Forms.CheckBox();
        this.label7 = new System.Windows.Forms.Label();
        this.tabPage_DbSaveSettings = new System.Windows.Forms.TabPage();
        this.label8 = new System.Windows.Forms.Label();
        this.btnPickDbConnString = new System.Windows.Forms.Button();
        this.txtDbSaveConnString = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.lblDbConnString = new System.Windows.Forms.Label();
        this.lblDbInsertScriptLabel = new System.Windows.Forms.Label();
        this.trbDbSaveInterval = new System.Windows.Forms.TrackBar();
        this.txtDbSaveInterval = new System.Windows.Forms.TextBox();
        this.pnlQueryBuilder = new System.Windows.Forms.Panel();
        this.rtxDbSaveInsertScript = new System.Windows.Forms.RichTextBox();
        this.cbxDbSaveEnabled = new System.Windows.Forms.CheckBox();
        this.tabPage_TabContentSaveSettings = new System.Windows.Forms.TabPage();
        this.cbxAskForRestoreTabSession = new System.Windows.Forms.CheckBox();
        this.cbxAutoSaveExistingFiles = new System.Windows.Forms.CheckBox();
        this.btnPickTabSessionsPath = new System.Windows.Forms.Button();
        this.txtTabSessionsSaveMainPath = new System.Windows.Forms.TextBox();
        this.btnPickTabContentPath = new System.Windows.Forms.Button();
        this.txtTabContentSaveMainPath = new System.Windows.Forms.TextBox();
        this.label17 = new System.Windows.Forms.Label();
        this.label19 = new System.Windows.Forms.Label();
        this.label20 = new System.Windows.Forms.Label();
        this.lblAutoSaveTimeLabel = new System.Windows.Forms.Label();
        this.txtTabContentSaveInterval = new System.Windows.Forms.TextBox();
        this.label21 = new System.Windows.Forms.Label();
        this.trbTabContentSaveInterval = new System.Windows.Forms.TrackBar();
        this.cbxTabContentSaveEnabled = new System.Windows.Forms.CheckBox();
        this.cbxSaveOeServersInTabSession = new System.Windows.Forms.CheckBox();
        this.tabControl1.SuspendLayout();
        this.tabPage_LoggerSettings.SuspendLayout();
        this.grpLogExclusions.SuspendLayout();
        this.grpWindowHistory.SuspendLayout();
        this.grpLogCleanUp.SuspendLayout();
        this.pnlLoggerSettings.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numDeleteLogFilesValue)).BeginInit();
        this.grpDayCount.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numDaysBeforeToday)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numDeleteLogFilesMaxLOC)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numDaysAfterToday)).BeginInit();
        this.grpWindowHistoryGUI.SuspendLayout();
        this.tabPage_LogFileSettings.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trbFileSaveInterval)).BeginInit();
        this.tabPage_DbSaveSettings.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trbDbSaveInterval)).BeginInit();
        this.pnlQueryBuilder.SuspendLayout();
        this.tabPage_TabContentSaveSettings.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trbTabContentSaveInterval)).BeginInit();
        this.SuspendLayout();
        // 
        // tabControl1
        // 
        this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right) 
        | System.Windows.Forms.AnchorStyles.Bottom)));
        this.tabControl1.Controls.Add(this.tabPage_LoggerSettings);
        this.tabControl1.Controls.Add(this.tabPage_LogFileSettings);
        this.tabControl1.Controls.Add(this.tabPage_DbSaveSettings);
        this.tabControl1.Controls.Add(this.tabPage_TabContentSaveSettings);
        this.tabControl1.Location = new System.Drawing.Point(49, 49);
        this.tabControl1.Name = "tabControl1";
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(455, 505);
        this.tabControl1.TabIndex = ((int)(45));
        // 
        // tabPage_LoggerSettings
        // 
        this.tabPage_LoggerSettings.BackColor = System.Drawing.SystemColors.Control;
        this.tabPage_LoggerSettings.Controls.Add(this.grpLogExclusions);
        this.tabPage_LoggerSettings.Controls.Add(this.grpWindowHistory);
        this.tabPage_LoggerSettings.Controls.Add(this.grpLogCleanUp);
        this.tabPage_LoggerSettings.Controls.Add(this.grpDayCount);
        this.tabPage_LoggerSettings.Controls.Add(this.grpWindowHistoryGUI);
        this.tabPage_LoggerSettings.Location = new System.Drawing.Point(4, 43);
        this.tabPage_LoggerSettings.Name = "tabPage_LoggerSettings";
        this.tabPage_LoggerSettings.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage_LoggerSettings.Size = new System.Drawing.Size(423, 446);
        this.tabPage_LoggerSettings.TabIndex = ((int)(0));
        this.tabPage_LoggerSettings.Text = "History Settings";
        // 
        // grpLogExclusions
        // 
        this.grpLogExclusions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right) 
        | System.Windows.Forms.AnchorStyles.Bottom)));
        this.grpLogExclusions.Controls.Add(this.lblExclusionString02);
        this.grpLogExclusions.Controls.Add(this.lblExclusionInfo);
        this.grpLogExclusions.Controls.Add(this.txtLogExclusionIdentifier);
        this.grpLogExclusions.Controls.Add(this.lblExclusionString01);
        this.grpLogExclusions.Controls.Add(this.chkEnableExclusions);
        this.grpLogExclusions.Location = new System.Drawing.Point(49, 237);
        this.grpLogExclusions.Name = "grpLogExclusions";
        this.grpLogExclusions.Size = new System.Drawing.Size(338, 239);
        this.grpLogExclusions.TabIndex = ((int)(182));
        this.grpLogExclusions.TabStop = false;
        this.grpLogExclusions.Text = "Log Exclusions            (csharp like delta ignore)";
        // 
        // lblExclusionString02
        // 
        this.lblExclusionString02.Location = new System.Drawing.Point(240, 28);
        this.lblExclusionString02.Name = "lblExclusionString02";
        this.lblExclusionString02.Size = new System.Drawing.Size(120, 64);
        this.lblExclusionString02.TabIndex = ((int)(89));
        this.lblExclusionString02.Text = "subsequent are ignored";
        // 
        // lblExclusionInfo
        // 
        this.lblExclusionInfo.Location = new System.Drawing.Point(36, 241);
        this.lblExclusionInfo.Name = "lblExclusionInfo";
        this.lblExclusionInfo.Size = new System.Drawing.Size(242, 47);
        this.lblExclusionInfo.TabIndex = ((int)(43));
        this.lblExclusionInfo.Text = "queries containing the identifier string are not logged";
        // 
        // txtLogExclusionIdentifier
        // 
        this.txtLogExclusionIdentifier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtLogExclusionIdentifier.Location = new System.Drawing.Point(243, 78);
        this.txtLogExclusionIdentifier.Name = "txtLogExclusionIdentifier";
        this.txtLogExclusionIdentifier.Size = new System.Drawing.Size(243, 28);
        this.txtLogExclusionIdentifier.TabIndex = ((int)(15));
        this.txtLogExclusionIdentifier.Text = @"--3>
--3>Describes module";
        // 
        // lblExclusionString01
        // 
        this.lblExclusionString01.AutoSize = true;
        this.lblExclusionString01.Location = new System.Drawing.Point(74, 28);
        this.lblExclusionString01.Name = "lblExclusionString01";
        this.lblExclusionString01.Size = new System.Drawing.Size(103, 36);
        this.lblExclusionString01.TabIndex = ((int)(58));
        this.lblExclusionString01.Text = "identifier string:";
        // 
        // chkEnableExclusions
        // 
        this.chkEnableExclusions.AutoSize = true;
        this.chkEnableExclusions.Location = new System.Drawing.Point(34, 94);
        this.chkEnableExclusions.Name = "chkEnableExclusions";
        this.chkEnableExclusions.Size = new System.Drawing.Size(244, 78);
        this.chkEnableExclusions.TabIndex = ((int)(52));
        this.chkEnableExclusions.Text = "Enable exclusions";
        this.chkEnableExclusions.UseVisualStyleBackColor = true;
        this.chkEnableExclusions.CheckedChanged += new System.EventHandler(this.chkEnableExclusions_CheckedChanged);
        // 
        // grpWindowHistory
        // 
        this.grpWindowHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.grpWindowHistory.Controls.Add(this.lblRestoreTabSessionShortCutDesc);
        this.grpWindowHistory.Controls.Add(this.lblhistoryShortcutDesc);
        this.grpWindowHistory.Controls.Add(this.lblRestoreTabSessionShortCut);
        this.grpWindowHistory.Controls.Add(this.lblOpenHistoryShortCut);
        this.grpWindowHistory.Controls.Add(this.lblOpenHistoryShortCutDesc);
        this.grpWindowHistory.Controls.Add(this.lblhistoryShortcut);
        this.grpWindowHistory.Location = new System.Drawing.Point(49, 245);
        this.grpWindowHistory.Name = "grpWindowHistory";
        this.grpWindowHistory.Size = new System.Drawing.Size(338, 246);
        this.grpWindowHistory.TabIndex = ((int)(109));
        this.grpWindowHistory.TabStop = false;
        this.grpWindowHistory.Text = "Current SQL Window";
        // 
        // lblRestoreTabSessionShortCutDesc
        // 
        this.lblRestoreTabSessionShortCutDesc.AutoSize = true;
        this.lblRestoreTabSessionShortCutDesc.Location = new System.Drawing.Point(247, 94);
        this.lblRestoreTabSessionShortCutDesc.Name = "lblRestoreTabSessionShortCutDesc";
        this.lblRestoreTabSessionShortCutDesc.Size = new System.Drawing.Size(99, 36);
        this.lblRestoreTabSessionShortCutDesc.TabIndex = ((int)(216));
        this.lblRestoreTabSessionShortCutDesc.Text = "shortcut to\r\nopen tab sessions\r\nGUI";
        // 
        // lblhistoryShortcutDesc
        // 
        this.lblhistoryShortcutDesc.AutoSize = true;
        this.lblhistoryShortcutDesc.Location = new System.Drawing.Point(34, 94);
        this.lblhistoryShortcutDesc.Name = "lblhistoryShortcutDesc";
        this.lblhistoryShortcutDesc.Size = new System.Drawing.Size(162, 36);
        this.lblhistoryShortcutDesc.TabIndex = ((int)(218));
        this.lblhistoryShortcutDesc.Text = "shortcut to\r\nupdate current\r\nwindow";
        // 
        // lblRestoreTabSessionShortCut
        // 
        this.lblRestoreTabSessionShortCut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblRestoreTabSessionShortCut.AutoSize = true;
        this.lblRestoreTabSessionShortCut.DisabledLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblRestoreTabSessionShortCut.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.lblRestoreTabSessionShortCut.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblRestoreTabSessionShortCut.LinkArea = new System.Windows.Forms.LinkArea(0, 68);
        this.lblRestoreTabSessionShortCut.LinkColor = System.Drawing.SystemColors.ControlText;
        this.lblRestoreTabSessionShortCut.Location = new System.Drawing.Point(248, 184);
        this.lblRestoreTabSessionShortCut.Name = "lblRestoreTabSessionShortCut";
        this.lblRestoreTabSessionShortCut.Size = new System.Drawing.Size(78, 78);
        this.lblRestoreTabSessionShortCut.TabIndex = ((int)(36));
        this.lblRestoreTabSessionShortCut.TabStop = true;
        this.lblRestoreTabSessionShortCut.Text = "A";
        this.lblRestoreTabSessionShortCut.UseCompatibleTextRendering = true;
        this.lblRestoreTabSessionShortCut.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblRestoreTabSessionShortCut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkl_LinkClicked);
        // 
        // lblOpenHistoryShortCut
        // 
        this.lblOpenHistoryShortCut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblOpenHistoryShortCut.AutoSize = true;
        this.lblOpenHistoryShortCut.DisabledLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblOpenHistoryShortCut.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.lblOpenHistoryShortCut.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblOpenHistoryShortCut.LinkArea = new System.Windows.Forms.LinkArea(0, 68);
        this.lblOpenHistoryShortCut.LinkColor = System.Drawing.SystemColors.ControlText;
        this.lblOpenHistoryShortCut.Location = new System.Drawing.Point(241, 184);
        this.lblOpenHistoryShortCut.Name = "lblOpenHistoryShortCut";
        this.lblOpenHistoryShortCut.Size = new System.Drawing.Size(78, 78);
        this.lblOpenHistoryShortCut.TabIndex = ((int)(82));
        this.lblOpenHistoryShortCut.TabStop = true;
        this.lblOpenHistoryShortCut.Text = "A";
        this.lblOpenHistoryShortCut.UseCompatibleTextRendering = true;
        this.lblOpenHistoryShortCut.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblOpenHistoryShortCut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkOpenHistoryShortCut_LinkClicked);
        // 
        // lblOpenHistoryShortCutDesc
        // 
        this.lblOpenHistoryShortCutDesc.AutoSize = true;
        this.lblOpenHistoryShortCutDesc.Location = new System.Drawing.Point(249, 94);
        this.lblOpenHistoryShortCutDesc.Name = "lblOpenHistoryShortCutDesc";
        this.lblOpenHistoryShortCutDesc.Size = new System.Drawing.Size(106, 36);
        this.lblOpenHistoryShortCutDesc.TabIndex = ((int)(67));
        this.lblOpenHistoryShortCutDesc.Text = "shortcut to\r\nopen history\r\nwindow";
        // 
        // lblhistoryShortcut
        // 
        this.lblhistoryShortcut.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblhistoryShortcut.AutoSize = true;
        this.lblhistoryShortcut.DisabledLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblhistoryShortcut.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.lblhistoryShortcut.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblhistoryShortcut.LinkArea = new System.Windows.Forms.LinkArea(0, 68);
        this.lblhistoryShortcut.LinkColor = System.Drawing.SystemColors.ControlText;
        this.lblhistoryShortcut.Location = new System.Drawing.Point(250, 184);
        this.lblhistoryShortcut.Name = "lblhistoryShortcut";
        this.lblhistoryShortcut.Size = new System.Drawing.Size(78, 78);
        this.lblhistoryShortcut.TabIndex = ((int)(49));
        this.lblhistoryShortcut.TabStop = true;
        this.lblhistoryShortcut.Text = "A";
        this.lblhistoryShortcut.UseCompatibleTextRendering = true;
        this.lblhistoryShortcut.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
        this.lblhistoryShortcut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkSQLWindowHistoryShortcut_LinkClicked);
        // 
        // grpLogCleanUp
        // 
        this.grpLogCleanUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.grpLogCleanUp.Controls.Add(this.lblInfoDisabled);
        this.grpLogCleanUp.Controls.Add(this.chkDeleteLogFiles);
        this.grpLogCleanUp.Controls.Add(this.pnlLoggerSettings);
        this.grpLogCleanUp.Location = new System.Drawing.Point(29, 49);
        this.grpLogCleanUp.Name = "grpLogCleanUp";
        this.grpLogCleanUp.Size = new System.Drawing.Size(366, 117);
        this.grpLogCleanUp.TabIndex = ((int)(246));
        this.grpLogCleanUp.TabStop = false;
        this.grpLogCleanUp.Text = "Log Cleanup";
        // 
        // lblInfoDisabled
        // 
        this.lblInfoDisabled.BackColor = System.Drawing.Color.White;
        this.lblInfoDisabled.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblInfoDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.lblInfoDisabled.ForeColor = System.Drawing.Color.DarkRed;
        this.lblInfoDisabled.Location = new System.Drawing.Point(34, 74);
        this.lblInfoDisabled.Name = "lblInfoDisabled";
        this.lblInfoDisabled.Size = new System.Drawing.Size(299, 34);
        this.lblInfoDisabled.TabIndex = ((int)(218));
        this.lblInfoDisabled.Text = "Deletion Operations is Disabled!\r\n";
        this.lblInfoDisabled.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // chkDeleteLogFiles
        // 
        this.chkDeleteLogFiles.AutoSize = true;
        this.chkDeleteLogFiles.Location = new System.Drawing.Point(34, 94);
        this.chkDeleteLogFiles.Name = "chkDeleteLogFiles";
        this.chkDeleteLogFiles.Size = new System.Drawing.Size(255, 78);
        this.chkDeleteLogFiles.TabIndex = ((int)(17));
        this.chkDeleteLogFiles.Text = "automatically";
        this.chkDeleteLogFiles.UseVisualStyleBackColor = true;
        this.chkDeleteLogFiles.CheckedChanged += new System.EventHandler(this.chkDeleteLogFiles_CheckedChanged);
        // 
        // pnlLoggerSettings
        // 
        this.pnlLoggerSettings.Controls.Add(this.radDeleteLogFilesTimeUnitDays);
        this.pnlLoggerSettings.Controls.Add(this.radDeleteLogFilesTimeUnitHours);
        this.pnlLoggerSettings.Controls.Add(this.radDeleteLogFilesTimeUnitMinutes);
        this.pnlLoggerSettings.Controls.Add(this.numDeleteLogFilesValue);
        this.pnlLoggerSettings.Enabled = false;
        this.pnlLoggerSettings.Location = new System.Drawing.Point(36, 138);
        this.pnlLoggerSettings.Name = "pnlLoggerSettings";
        this.pnlLoggerSettings.Size = new System.Drawing.Size(349, 92);
        this.pnlLoggerSettings.TabIndex = ((int)(71));
        // 
        // radDeleteLogFilesTimeUnitDays
        // 
        this.radDeleteLogFilesTimeUnitDays.AutoSize = true;
        this.radDeleteLogFilesTimeUnitDays.Location = new System.Drawing.Point(121, 3);
        this.radDeleteLogFilesTimeUnitDays.Name = "radDeleteLogFilesTimeUnitDays";
        this.radDeleteLogFilesTimeUnitDays.Size = new System.Drawing.Size(145, 78);
        this.radDeleteLogFilesTimeUnitDays.TabIndex = ((int)(46));
        this.radDeleteLogFilesTimeUnitDays.TabStop = true;
        this.radDeleteLogFilesTimeUnitDays.Text = "Days After\r\nDelete After";
        this.radDeleteLogFilesTimeUnitDays.UseVisualStyleBackColor = true;
        // 
        // radDeleteLogFilesTimeUnitHours
        // 
        this.radDeleteLogFilesTimeUnitHours.AutoSize = true;
        this.radDeleteLogFilesTimeUnitHours.Location = new System.Drawing.Point(198, 3);
        this.radDeleteLogFilesTimeUnitHours.Name = "radDeleteLogFilesTimeUnitHours";
        this.radDeleteLogFilesTimeUnitHours.Size = new System.Drawing.Size(145, 78);
        this.radDeleteLogFilesTimeUnitHours.TabIndex = ((int)(45));
        this.radDeleteLogFilesTimeUnitHours.TabStop = true;
        this.radDeleteLogFilesTimeUnitHours.Text = "Hours After\r\nDelete After";
        this.radDeleteLogFilesTimeUnitHours.UseVisualStyleBackColor = true;
        // 
        // radDeleteLogFilesTimeUnitMinutes
        // 
        this.radDeleteLogFilesTimeUnitMinutes.AutoSize = true;
        this.radDeleteLogFilesTimeUnitMinutes.Location = new System.Drawing.Point(59, 3);
        this.radDeleteLogFilesTimeUnitMinutes.Name = "radDeleteLogFilesTimeUnitMinutes";
        this.radDeleteLogFilesTimeUnitMinutes.Size = new System.Drawing.Size(165, 78);
        this.radDeleteLogFilesTimeUnitMinutes.TabIndex = ((int)(5));
        this.radDeleteLogFilesTimeUnitMinutes.TabStop = true;
        this.radDeleteLogFilesTimeUnitMinutes.Text = "Minutes After\r\nDelete After";
        this.radDeleteLogFilesTimeUnitMinutes.UseVisualStyleBackColor = true;
        // 
        // numDeleteLogFilesValue
        // 
        this.numDeleteLogFilesValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.numDeleteLogFilesValue.Location = new System.Drawing.Point(3, 3);
        this.numDeleteLogFilesValue.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.numDeleteLogFilesValue.Name = "numDeleteLogFilesValue";
        this.numDeleteLogFilesValue.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.numDeleteLogFilesValue.Size = new System.Drawing.Size(225, 28);
        this.numDeleteLogFilesValue.TabIndex = ((int)(4));
        this.numDeleteLogFilesValue.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
        this.numDeleteLogFilesValue.Value = new decimal(new int[] {
        49,
        0,
        0,
        0});
        // 
        // grpDayCount
        // 
        this.grpDayCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.grpDayCount.Controls.Add(this.numDaysBeforeToday);
        this.grpDayCount.Controls.Add(this.lblDaysBeforeCleanupRange);
        this.grpDayCount.Controls.Add(this.numDeleteLogFilesMaxLOC);
        this.grpDayCount.Controls.Add(this.numDaysAfterToday);
        this.grpDayCount.Controls.Add(this.label10);
        this.grpDayCount.Controls.Add(this.label11);
        this.grpDayCount.Location = new System.Drawing.Point(49, 257);
        this.grpDayCount.Name = "grpDayCount";
        this.grpDayCount.Size = new System.Drawing.Size(338, 246);
        this.grpDayCount.TabIndex = ((int)(246));
        this.grpDayCount.TabStop = false;
        this.grpDayCount.Text = "Day Count";
        // 
        // numDaysBeforeToday
        // 
        this.numDaysBeforeToday.Location = new System.Drawing.Point(34, 94);
        this.numDaysBeforeToday.Minimum = new decimal(new int[] {
        68,
        0,
        0,
        -2147483648});
        this.numDaysBeforeToday.Name = "numDaysBeforeToday";
        this.numDaysBeforeToday.Size = new System.Drawing.Size(59, 28);
        this.numDaysBeforeToday.TabIndex = ((int)(38));
        this.numDaysBeforeToday.Value = new decimal(new int[] {
        1,
        0,
        0,
        -2147483648});
        // 
        // lblDaysBeforeCleanupRange
        // 
        this.lblDaysBeforeCleanupRange.AutoSize = true;
        this.lblDaysBeforeCleanupRange.Location = new System.Drawing.Point(218, 241);
        this.lblDaysBeforeCleanupRange.Name = "lblDaysBeforeCleanupRange";
        this.lblDaysBeforeCleanupRange.Size = new System.Drawing.Size(212, 36);
        this.lblDaysBeforeCleanupRange.TabIndex = ((int)(259));
        this.lblDaysBeforeCleanupRange.Text = "(range 1 to 365)";
        // 
        // numDeleteLogFilesMaxLOC
        // 
        this.numDeleteLogFilesMaxLOC.DecimalPlaces = 1;
        this.numDeleteLogFilesMaxLOC.Increment = new decimal(new int[] {
        1,
        0,
        0,
        65536});
        this.numDeleteLogFilesMaxLOC.Location = new System.Drawing.Point(34, 260);
        this.numDeleteLogFilesMaxLOC.Maximum = new decimal(new int[] {
        5,
        0,
        0,
        0});
        this.numDeleteLogFilesMaxLOC.Name = "numDeleteLogFilesMaxLOC";
        this.numDeleteLogFilesMaxLOC.Size = new System.Drawing.Size(59, 28);
        this.numDeleteLogFilesMaxLOC.TabIndex = ((int)(40));
        this.numDeleteLogFilesMaxLOC.Value = new decimal(new int[] {
        5,
        0,
        0,
        0});
        // 
        // numDaysAfterToday
        // 
        this.numDaysAfterToday.Location = new System.Drawing.Point(81, 94);
        this.numDaysAfterToday.Minimum = new decimal(new int[] {
        68,
        0,
        0,
        -2147483648});
        this.numDaysAfterToday.Name = "numDaysAfterToday";
        this.numDaysAfterToday.Size = new System.Drawing.Size(59, 28);
        this.numDaysAfterToday.TabIndex = ((int)(54));
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(113, 89);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(40, 36);
        this.label10.TabIndex = ((int)(177));
        this.label10.Text = "and";
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(197, 58);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(261, 36);
        this.label11.TabIndex = ((int)(186));
        this.label11.Text = "50 entries after and before today";
        // 
        // grpWindowHistoryGUI
        // 
        this.grpWindowHistoryGUI.Controls.Add(this.chkEnableCurrentWindowHistory);
        this.grpWindowHistoryGUI.Controls.Add(this.txtWindowHistoryRowHeight);
        this.grpWindowHistoryGUI.Controls.Add(this.chkShowOnFirstSQLWindowActivation);
        this.grpWindowHistoryGUI.Controls.Add(this.label2);
        this.grpWindowHistoryGUI.Location = new System.Drawing.Point(49, 49);
        this.grpWindowHistoryGUI.Name = "grpWindowHistoryGUI";
        this.grpWindowHistoryGUI.Size = new System.Drawing.Size(338, 57);
        this.grpWindowHistoryGUI.TabIndex = ((int)(216));
        this.grpWindowHistoryGUI.TabStop = false;
        this.grpWindowHistoryGUI.Text = "queries GUI";
        // 
        // chkEnableCurrentWindowHistory
        // 
        this.chkEnableCurrentWindowHistory.AutoSize = true;
        this.chkEnableCurrentWindowHistory.Location = new System.Drawing.Point(34, 94);
        this.chkEnableCurrentWindowHistory.Name = "chkEnableCurrentWindowHistory";
        this.chkEnableCurrentWindowHistory.Size = new System.Drawing.Size(112, 78);
        this.chkEnableCurrentWindowHistory.TabIndex = ((int)(126));
        this.chkEnableCurrentWindowHistory.Text = "saving activated";
        this.chkEnableCurrentWindowHistory.UseVisualStyleBackColor = true;
        // 
        // txtWindowHistoryRowHeight
        // 
        this.txtWindowHistoryRowHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtWindowHistoryRowHeight.Location = new System.Drawing.Point(34, 73);
        this.txtWindowHistoryRowHeight.MaxLength = 3;
        this.txtWindowHistoryRowHeight.Name = "txtWindowHistoryRowHeight";
        this.txtWindowHistoryRowHeight.Size = new System.Drawing.Size(263, 28);
        this.txtWindowHistoryRowHeight.TabIndex = ((int)(1));
        this.txtWindowHistoryRowHeight.Text = "104";
        this.txtWindowHistoryRowHeight.TextChanged += new System.EventHandler(this.txbWindowHistoryHeight_TextChanged);
        // 
        // chkShowOnFirstSQLWindowActivation
        // 
        this.chkShowOnFirstSQLWindowActivation.AutoSize = true;
        this.chkShowOnFirstSQLWindowActivation.Location = new System.Drawing.Point(34, 74);
        this.chkShowOnFirstSQLWindowActivation.Name = "chkShowOnFirstSQLWindowActivation";
        this.chkShowOnFirstSQLWindowActivation.Size = new System.Drawing.Size(190, 78);
        this.chkShowOnFirstSQLWindowActivation.TabIndex = ((int)(4));
        this.chkShowOnFirstSQLWindowActivation.Text = "Show history window on activation of first sql window";
        this.chkShowOnFirstSQLWindowActivation.UseVisualStyleBackColor = true;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(130, 129);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(79, 36);
        this.label2.TabIndex = ((int)(78));
        this.label2.Text = "minutes";
        // 
        // tabPage_LogFileSettings
        // 
        this.tabPage_LogFileSettings.BackColor = System.Drawing.SystemColors.Control;
        this.tabPage_LogFileSettings.Controls.Add(this.btnPickLogInsertFilePath);
        this.tabPage_LogFileSettings.Controls.Add(this.txtFileSaveMainPath);
        this.tabPage_LogFileSettings.Controls.Add(this.lblFileSaveMainPath);
        this.tabPage_LogFileSettings.Controls.Add(this.txtFileSaveInterval);
        this.tabPage_LogFileSettings.Controls.Add(this.label5);
        this.tabPage_LogFileSettings.Controls.Add(this.trbFileSaveInterval);
        this.tabPage_LogFileSettings.Controls.Add(this.label4);
        this.tabPage_LogFileSettings.Controls.Add(this.cbxFileSaveEnabled);
        this.tabPage_LogFileSettings.Controls.Add(this.label7);
        this.tabPage_LogFileSettings.Location = new System.Drawing.Point(4, 43);
        this.tabPage_LogFileSettings.Name = "tabPage_LogFileSettings";
        this.tabPage_LogFileSettings.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage_LogFileSettings.Size = new System.Drawing.Size(423, 446);
        this.tabPage_LogFileSettings.TabIndex = ((int)(1));
        this.tabPage_LogFileSettings.Text = "File Settings";
        // 
        // btnPickLogInsertFilePath
        // 
        this.btnPickLogInsertFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnPickLogInsertFilePath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.btnPickLogInsertFilePath.FlatAppearance.BorderSize = ((int)(0));
        this.btnPickLogInsertFilePath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        this.btnPickLogInsertFilePath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        this.btnPickLogInsertFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.btnPickLogInsertFilePath.Location = new System.Drawing.Point(264, 147);
        this.btnPickLogInsertFilePath.Name = "btnPickLogInsertFilePath";
        this.btnPickLogInsertFilePath.Size = new System.Drawing.Size(65, 43);
        this.btnPickLogInsertFilePath.TabIndex = ((int)(28));
        this.btnPickLogInsertFilePath.Text = "..";
        this.btnPickLogInsertFilePath.UseVisualStyleBackColor = true;
        this.btnPickLogInsertFilePath.Click += new System.EventHandler(this.btnPickLogInsertFilePath_Click);
        // 
        // txtFileSaveMainPath
        // 
        this.txtFileSaveMainPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txtFileSaveMainPath.BackColor = System.Drawing.SystemColors.Window;
        this.txtFileSaveMainPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtFileSaveMainPath.Location = new System.Drawing.Point(36, 152);
        this.txtFileSaveMainPath.Name = "txtFileSaveMainPath";
        this.txtFileSaveMainPath.Size = new System.Drawing.Size(265, 28);
        this.txtFileSaveMainPath.TabIndex = ((int)(94));
        // 
        // lblFileSaveMainPath
        // 
        this.lblFileSaveMainPath.AutoSize = true;
        this.lblFileSaveMainPath.BackColor = System.Drawing.SystemColors.Control;
        this.lblFileSaveMainPath.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblFileSaveMainPath.Location = new System.Drawing.Point(40, 97);
        this.lblFileSaveMainPath.Name = "lblFileSaveMainPath";
        this.lblFileSaveMainPath.Size = new System.Drawing.Size(156, 36);
        this.lblFileSaveMainPath.TabIndex = ((int)(0));
        this.lblFileSaveMainPath.Text = "save main path:";
        // 
        // txtFileSaveInterval
        // 
        this.txtFileSaveInterval.BackColor = System.Drawing.SystemColors.Window;
        this.txtFileSaveInterval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtFileSaveInterval.ForeColor = System.Drawing.SystemColors.ControlText;
        this.txtFileSaveInterval.Location = new System.Drawing.Point(266, 68);
        this.txtFileSaveInterval.MaxLength = 3;
        this.txtFileSaveInterval.Name = "txtFileSaveInterval";
        this.txtFileSaveInterval.Size = new System.Drawing.Size(263, 28);
        this.txtFileSaveInterval.TabIndex = ((int)(126));
        this.txtFileSaveInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtFileSaveInterval.TextChanged += new System.EventHandler(this.txtFileSaveInterval_TextChanged);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.BackColor = System.Drawing.SystemColors.Control;
        this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
        this.label5.Location = new System.Drawing.Point(40, 153);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(95, 36);
        this.label5.TabIndex = ((int)(0));
        this.label5.Text = "interval:";
        // 
        // trbFileSaveInterval
        // 
        this.trbFileSaveInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.trbFileSaveInterval.AutoSize = false;
        this.trbFileSaveInterval.BackColor = System.Drawing.SystemColors.Control;
        this.trbFileSaveInterval.LargeChange = 68;
        this.trbFileSaveInterval.Location = new System.Drawing.Point(46, 268);
        this.trbFileSaveInterval.Maximum = 180;
        this.trbFileSaveInterval.Name = "trbFileSaveInterval";
        this.trbFileSaveInterval.Size = new System.Drawing.Size(269, 28);
        this.trbFileSaveInterval.SmallChange = 40;
        this.trbFileSaveInterval.TabIndex = ((int)(78));
        this.trbFileSaveInterval.TickFrequency = 70;
        this.trbFileSaveInterval.Value = 63;
        this.trbFileSaveInterval.Scroll += new System.EventHandler(this.trbFileSaveInterval_Scroll);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(40, 270);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(106, 36);
        this.label4.TabIndex = ((int)(52));
        this.label4.Text = " max time:";
        // 
        // cbxFileSaveEnabled
        // 
        this.cbxFileSaveEnabled.AutoSize = true;
        this.cbxFileSaveEnabled.BackColor = System.Drawing.SystemColors.Control;
        this.cbxFileSaveEnabled.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cbxFileSaveEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cbxFileSaveEnabled.Location = new System.Drawing.Point(36, 49);
        this.cbxFileSaveEnabled.Name = "cbxFileSaveEnabled";
        this.cbxFileSaveEnabled.Size = new System.Drawing.Size(112, 78);
        this.cbxFileSaveEnabled.TabIndex = ((int)(34));
        this.cbxFileSaveEnabled.Text = "saving activated";
        this.cbxFileSaveEnabled.UseVisualStyleBackColor = false;
        // 
        // label7
        // 
        this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(272, 270);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(117, 36);
        this.label7.TabIndex = ((int)(35));
        this.label7.Text = "seconds";
        // 
        // tabPage_DbSaveSettings
        // 
        this.tabPage_DbSaveSettings.BackColor = System.Drawing.SystemColors.Control;
        this.tabPage_DbSaveSettings.Controls.Add(this.label8);
        this.tabPage_DbSaveSettings.Controls.Add(this.btnPickDbConnString);
        this.tabPage_DbSaveSettings.Controls.Add(this.txtDbSaveConnString);
        this.tabPage_DbSaveSettings.Controls.Add(this.label3);
        this.tabPage_DbSaveSettings.Controls.Add(this.label1);
        this.tabPage_DbSaveSettings.Controls.Add(this.lblDbConnString);
        this.tabPage_DbSaveSettings.Controls.Add(this.lblDbInsertScriptLabel);
        this.tabPage_DbSaveSettings.Controls.Add(this.trbDbSaveInterval);
        this.tabPage_DbSaveSettings.Controls.Add(this.txtDbSaveInterval);
        this.tabPage_DbSaveSettings.Controls.Add(this.pnlQueryBuilder);
        this.tabPage_DbSaveSettings.Controls.Add(this.cbxDbSaveEnabled);
        this.tabPage_DbSaveSettings.Location = new System.Drawing.Point(4, 43);
        this.tabPage_DbSaveSettings.Name = "tabPage_DbSaveSettings";
        this.tabPage_DbSaveSettings.Size = new System.Drawing.Size(423, 446);
        this.tabPage_DbSaveSettings.TabIndex = ((int)(2));
        this.tabPage_DbSaveSettings.Text = "Database Settings";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.BackColor = System.Drawing.SystemColors.Control;
        this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
        this.label8.Location = new System.Drawing.Point(40, 123);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(228, 36);
        this.label8.TabIndex = ((int)(0));
        this.label8.Text = "value of @InsertScript";
        // 
        // btnPickDbConnString
        // 
        this.btnPickDbConnString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnPickDbConnString.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this.btnPickDbConnString.FlatAppearance.BorderSize = ((int)(0));
        this.btnPickDbConnString.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        this.btnPickDbConnString.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        this.btnPickDbConnString.ForeColor = System.Drawing.SystemColors.ControlText;
        this.btnPickDbConnString.Location = new System.Drawing.Point(264, 147);
        this.btnPickDbConnString.Name = "btnPickDbConnString";
        this.btnPickDbConnString.Size = new System.Drawing.Size(65, 43);
        this.btnPickDbConnString.TabIndex = ((int)(117));
        this.btnPickDbConnString.Text = "..";
        this.btnPickDbConnString.UseVisualStyleBackColor = true;
        this.btnPickDbConnString.Click += new System.EventHandler(this.btnPickDbConnString_Click);
        // 
        // txtDbSaveConnString
        // 
        this.txtDbSaveConnString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txtDbSaveConnString.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtDbSaveConnString.Location = new System.Drawing.Point(36, 152);
        this.txtDbSaveConnString.Name = "txtDbSaveConnString";
        this.txtDbSaveConnString.Size = new System.Drawing.Size(265, 28);
        this.txtDbSaveConnString.TabIndex = ((int)(65));
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.BackColor = System.Drawing.SystemColors.Control;
        this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
        this.label3.Location = new System.Drawing.Point(40, 97);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(209, 36);
        this.label3.TabIndex = ((int)(0));
        this.label3.Text = "used connection string";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(40, 270);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(95, 36);
        this.label1.TabIndex = ((int)(52));
        this.label1.Text = "interval:";
        // 
        // lblDbConnString
        // 
        this.lblDbConnString.AutoSize = true;
        this.lblDbConnString.BackColor = System.Drawing.SystemColors.Control;
        this.lblDbConnString.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblDbConnString.Location = new System.Drawing.Point(40, 153);
        this.lblDbConnString.Name = "lblDbConnString";
        this.lblDbConnString.Size = new System.Drawing.Size(122, 36);
        this.lblDbConnString.TabIndex = ((int)(0));
        this.lblDbConnString.Text = "full string:";
        // 
        // lblDbInsertScriptLabel
        // 
        this.lblDbInsertScriptLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.lblDbInsertScriptLabel.AutoSize = true;
        this.lblDbInsertScriptLabel.Location = new System.Drawing.Point(274, 270);
        this.lblDbInsertScriptLabel.Name = "lblDbInsertScriptLabel";
        this.lblDbInsertScriptLabel.Size = new System.Drawing.Size(94, 36);
        this.lblDbInsertScriptLabel.TabIndex = ((int)(35));
        this.lblDbInsertScriptLabel.Text = "seconds";
        // 
        // trbDbSaveInterval
        // 
        this.trbDbSaveInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.trbDbSaveInterval.AutoSize = false;
        this.trbDbSaveInterval.LargeChange = 40;
        this.trbDbSaveInterval.Location = new System.Drawing.Point(46, 268);
        this.trbDbSaveInterval.Maximum = 153;
        this.trbDbSaveInterval.Minimum = 1;
        this.trbDbSaveInterval.Name = "trbDbSaveInterval";
        this.trbDbSaveInterval.Size = new System.Drawing.Size(269, 28);
        this.trbDbSaveInterval.TabIndex = ((int)(43));
        this.trbDbSaveInterval.TickFrequency = 5;
        this.trbDbSaveInterval.Value = 40;
        this.trbDbSaveInterval.Scroll += new System.EventHandler(this.trbDbSaveInterval_Scroll);
        // 
        // txtDbSaveInterval
        // 
        this.txtDbSaveInterval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtDbSaveInterval.Location = new System.Drawing.Point(266, 68);
        this.txtDbSaveInterval.MaxLength = 2;
        this.txtDbSaveInterval.Name = "txtDbSaveInterval";
        this.txtDbSaveInterval.Size = new System.Drawing.Size(263, 28);
        this.txtDbSaveInterval.TabIndex = ((int)(89));
        this.txtDbSaveInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtDbSaveInterval.TextChanged += new System.EventHandler(this.txtDbSaveInterval_TextChanged);
        // 
        // pnlQueryBuilder
        // 
        this.pnlQueryBuilder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right) 
        | System.Windows.Forms.AnchorStyles.Bottom)));
        this.pnlQueryBuilder.BackColor = System.Drawing.Color.White;
        this.pnlQueryBuilder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pnlQueryBuilder.Controls.Add(this.rtxDbSaveInsertScript);
        this.pnlQueryBuilder.Location = new System.Drawing.Point(36, 275);
        this.pnlQueryBuilder.Name = "pnlQueryBuilder";
        this.pnlQueryBuilder.Size = new System.Drawing.Size(274, 276);
        this.pnlQueryBuilder.TabIndex = ((int)(95));
        // 
        // rtxDbSaveInsertScript
        // 
        this.rtxDbSaveInsertScript.AcceptsTab = true;
        this.rtxDbSaveInsertScript.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.rtxDbSaveInsertScript.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rtxDbSaveInsertScript.Font = new System.Drawing.Font("Consolas", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.rtxDbSaveInsertScript.Location = new System.Drawing.Point(0, 0);
        this.rtxDbSaveInsertScript.Name = "rtxDbSaveInsertScript";
        this.rtxDbSaveInsertScript.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
        this.rtxDbSaveInsertScript.Size = new System.Drawing.Size(277, 243);
        this.rtxDbSaveInsertScript.TabIndex = ((int)(263));
        this.rtxDbSaveInsertScript.Text = "";
        // 
        // cbxDbSaveEnabled
        // 
        this.cbxDbSaveEnabled.AutoSize = true;
        this.cbxDbSaveEnabled.BackColor = System.Drawing.SystemColors.Control;
        this.cbxDbSaveEnabled.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cbxDbSaveEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cbxDbSaveEnabled.Location = new System.Drawing.Point(36, 49);
        this.cbxDbSaveEnabled.Name = "cbxDbSaveEnabled";
        this.cbxDbSaveEnabled.Size = new System.Drawing.Size(112, 78);
        this.cbxDbSaveEnabled.TabIndex = ((int)(58));
        this.cbxDbSaveEnabled.Text = "saving activated";
        this.cbxDbSaveEnabled.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.cbxDbSaveEnabled.UseVisualStyleBackColor = false;
        // 
        // tabPage_TabContentSaveSettings
        // 
        this.tabPage_TabContentSaveSettings.BackColor = System.Drawing.SystemColors.Control;
        this.tabPage_TabContentSaveSettings.Controls.Add(this.cbxSaveOeServersInTabSession);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.cbxAskForRestoreTabSession);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.cbxAutoSaveExistingFiles);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.btnPickTabSessionsPath);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.txtTabSessionsSaveMainPath);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.btnPickTabContentPath);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.txtTabContentSaveMainPath);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.label17);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.label19);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.label20);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.lblAutoSaveTimeLabel);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.txtTabContentSaveInterval);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.label21);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.trbTabContentSaveInterval);
        this.tabPage_TabContentSaveSettings.Controls.Add(this.cbxTabContentSaveEnabled);
        this.tabPage_TabContentSaveSettings.Location = new System.Drawing.Point(4, 43);
        this.tabPage_TabContentSaveSettings.Name = "tabPage_TabContentSaveSettings";
        this.tabPage_TabContentSaveSettings.Size = new System.Drawing.Size(423, 446);
        this.tabPage_TabContentSaveSettings.TabIndex = ((int)(3));
        this.tabPage_TabContentSaveSettings.Text = "Tab Sessions Settings";
        // 
        // cbxAskForRestoreTabSession
        // 
        this.cbxAskForRestoreTabSession.AutoSize = true;
        this.cbxAskForRestoreTabSession.BackColor = System.Drawing.SystemColors.Control;
        this.cbxAskForRestoreTabSession.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cbxAskForRestoreTabSession.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cbxAskForRestoreTabSession.Location = new System.Drawing.Point(36, 266);
        this.cbxAskForRestoreTabSession.Name = "cbxAskForRestoreTabSession";
        this.cbxAskForRestoreTabSession.Size = new System.Drawing.Size(278, 78);
        this.cbxAskForRestoreTabSession.TabIndex = ((int)(191));
        this.cbxAskForRestoreTabSession.Text = "Ask for auto restore when tab session was opened by shortcut";
        this.cbxAskForRestoreTabSession.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.cbxAskForRestoreTabSession.UseVisualStyleBackColor = false;
        // 
        // cbxAutoSaveExistingFiles
        // 
        this.cbxAutoSaveExistingFiles.AutoSize = true;
        this.cbxAutoSaveExistingFiles.BackColor = System.Drawing.SystemColors.Control;
        this.cbxAutoSaveExistingFiles.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cbxAutoSaveExistingFiles.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cbxAutoSaveExistingFiles.Location = new System.Drawing.Point(266, 49);
        this.cbxAutoSaveExistingFiles.Name = "cbxAutoSaveExistingFiles";
        this.cbxAutoSaveExistingFiles.Size = new System.Drawing.Size(41, 78);
        this.cbxAutoSaveExistingFiles.TabIndex = ((int)(254));
        this.cbxAutoSaveExistingFiles.Text = "always save";
        this.cbxAutoSaveExistingFiles.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.cbxAutoSaveExistingFiles.UseVisualStyleBackColor = false;
        // 
        // btnPickTabSessionsPath
        // 
        this.btnPickTabSessionsPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnPickTabSessionsPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this.btnPickTabSessionsPath.FlatAppearance.BorderSize = ((int)(0));
        this.btnPickTabSessionsPath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        this.btnPickTabSessionsPath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        this.btnPickTabSessionsPath.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.btnPickTabSessionsPath.Location = new System.Drawing.Point(264, 279);
        this.btnPickTabSessionsPath.Name = "btnPickTabSessionsPath";
        this.btnPickTabSessionsPath.Size = new System.Drawing.Size(65, 43);
        this.btnPickTabSessionsPath.TabIndex = ((int)(280));
        this.btnPickTabSessionsPath.Text = "..";
        this.btnPickTabSessionsPath.UseVisualStyleBackColor = true;
        this.btnPickTabSessionsPath.Click += new System.EventHandler(this.btnPickTabSessionsPath_Click);
        // 
        // txtTabSessionsSaveMainPath
        // 
        this.txtTabSessionsSaveMainPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txtTabSessionsSaveMainPath.BackColor = System.Drawing.SystemColors.Window;
        this.txtTabSessionsSaveMainPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtTabSessionsSaveMainPath.Location = new System.Drawing.Point(36, 281);
        this.txtTabSessionsSaveMainPath.Name = "txtTabSessionsSaveMainPath";
        this.txtTabSessionsSaveMainPath.Size = new System.Drawing.Size(265, 28);
        this.txtTabSessionsSaveMainPath.TabIndex = ((int)(50));
        // 
        // btnPickTabContentPath
        // 
        this.btnPickTabContentPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnPickTabContentPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this.btnPickTabContentPath.FlatAppearance.BorderSize = ((int)(0));
        this.btnPickTabContentPath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        this.btnPickTabContentPath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        this.btnPickTabContentPath.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(9.75F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((byte)(0)));
        this.btnPickTabContentPath.Location = new System.Drawing.Point(264, 147);
        this.btnPickTabContentPath.Name = "btnPickTabContentPath";
        this.btnPickTabContentPath.Size = new System.Drawing.Size(65, 43);
        this.btnPickTabContentPath.TabIndex = ((int)(44));
        this.btnPickTabContentPath.Text = "..";
        this.btnPickTabContentPath.UseVisualStyleBackColor = true;
        this.btnPickTabContentPath.Click += new System.EventHandler(this.btnPickTabContentPath_Click);
        // 
        // txtTabContentSaveMainPath
        // 
        this.txtTabContentSaveMainPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txtTabContentSaveMainPath.BackColor = System.Drawing.SystemColors.Window;
        this.txtTabContentSaveMainPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtTabContentSaveMainPath.Location = new System.Drawing.Point(36, 152);
        this.txtTabContentSaveMainPath.Name = "txtTabContentSaveMainPath";
        this.txtTabContentSaveMainPath.Size = new System.Drawing.Size(265, 28);
        this.txtTabContentSaveMainPath.TabIndex = ((int)(181));
        // 
        // label17
        // 
        this.label17.AutoSize = true;
        this.label17.BackColor = System.Drawing.SystemColors.Control;
        this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
        this.label17.Location = new System.Drawing.Point(40, 226);
        this.label17.Name = "label17";
        this.label17.Size = new System.Drawing.Size(226, 36);
        this.label17.TabIndex = ((int)(0));
        this.label17.Text = "tab contents save path";
        // 
        // label19
        // 
        this.label19.AutoSize = true;
        this.label19.BackColor = System.Drawing.SystemColors.Control;
        this.label19.ForeColor = System.Drawing.SystemColors.ControlText;
        this.label19.Location = new System.Drawing.Point(40, 97);
        this.label19.Name = "label19";
        this.label19.Size = new System.Drawing.Size(201, 36);
        this.label19.TabIndex = ((int)(0));
        this.label19.Text = "tab sessions save path";
        // 
        // label20
        // 
        this.label20.AutoSize = true;
        this.label20.BackColor = System.Drawing.SystemColors.Control;
        this.label20.ForeColor = System.Drawing.SystemColors.ControlText;
        this.label20.Location = new System.Drawing.Point(40, 153);
        this.label20.Name = "label20";
        this.label20.Size = new System.Drawing.Size(46, 36);
        this.label20.TabIndex = ((int)(0));
        this.label20.Text = "path:";
        // 
        // lblAutoSaveTimeLabel
        // 
        this.lblAutoSaveTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.lblAutoSaveTimeLabel.AutoSize = true;
        this.lblAutoSaveTimeLabel.Location = new System.Drawing.Point(274, 270);
        this.lblAutoSaveTimeLabel.Name = "lblAutoSaveTimeLabel";
        this.lblAutoSaveTimeLabel.Size = new System.Drawing.Size(94, 36);
        this.lblAutoSaveTimeLabel.TabIndex = ((int)(35));
        this.lblAutoSaveTimeLabel.Text = "seconds";
        // 
        // txtTabContentSaveInterval
        // 
        this.txtTabContentSaveInterval.BackColor = System.Drawing.SystemColors.Window;
        this.txtTabContentSaveInterval.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtTabContentSaveInterval.ForeColor = System.Drawing.SystemColors.ControlText;
        this.txtTabContentSaveInterval.Location = new System.Drawing.Point(266, 68);
        this.txtTabContentSaveInterval.MaxLength = 3;
        this.txtTabContentSaveInterval.Name = "txtTabContentSaveInterval";
        this.txtTabContentSaveInterval.Size = new System.Drawing.Size(263, 28);
        this.txtTabContentSaveInterval.TabIndex = ((int)(63));
        this.txtTabContentSaveInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtTabContentSaveInterval.TextChanged += new System.EventHandler(this.txtTabContentSaveInterval_TextChanged);
        // 
        // label21
        // 
        this.label21.AutoSize = true;
        this.label21.Location = new System.Drawing.Point(40, 270);
        this.label21.Name = "label21";
        this.label21.Size = new System.Drawing.Size(95, 36);
        this.label21.TabIndex = ((int)(52));
        this.label21.Text = "interval:";
        // 
        // trbTabContentSaveInterval
        // 
        this.trbTabContentSaveInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.trbTabContentSaveInterval.AutoSize = false;
        this.trbTabContentSaveInterval.BackColor = System.Drawing.SystemColors.Control;
        this.trbTabContentSaveInterval.LargeChange = 40;
        this.trbTabContentSaveInterval.Location = new System.Drawing.Point(46, 268);
        this.trbTabContentSaveInterval.Maximum = 153;
        this.trbTabContentSaveInterval.Minimum = 1;
        this.trbTabContentSaveInterval.Name = "trbTabContentSaveInterval";
        this.trbTabContentSaveInterval.Size = new System.Drawing.Size(269, 28);
        this.trbTabContentSaveInterval.TabIndex = ((int)(84));
        this.trbTabContentSaveInterval.TickFrequency = 3;
        this.trbTabContentSaveInterval.Value = 3;
        this.trbTabContentSaveInterval.Scroll += new System.EventHandler(this.trbTabContentSaveInterval_Scroll);
        // 
        // cbxTabContentSaveEnabled
        // 
        this.cbxTabContentSaveEnabled.AutoSize = true;
        this.cbxTabContentSaveEnabled.BackColor = System.Drawing.SystemColors.Control;
        this.cbxTabContentSaveEnabled.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cbxTabContentSaveEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cbxTabContentSaveEnabled.Location = new System.Drawing.Point(36, 49);
        this.cbxTabContentSaveEnabled.Name = "cbxTabContentSaveEnabled";
        this.cbxTabContentSaveEnabled.Size = new System.Drawing.Size(112, 78);
        this.cbxTabContentSaveEnabled.TabIndex = ((int)(151));
        this.cbxTabContentSaveEnabled.Text = "saving activated";
        this.cbxTabContentSaveEnabled.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.cbxTabContentSaveEnabled.UseVisualStyleBackColor = false;
        // 
        // cbxSaveOeServersInTabSession
        // 
        this.cbxSaveOeServersInTabSession.AutoSize = true;
        this.cbxSaveOeServersInTabSession.BackColor = System.Drawing.SystemColors.Control;
        this.cbxSaveOeServersInTabSession.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cbxSaveOeServersInTabSession.ForeColor = System.Drawing.SystemColors.ControlText;
        this.cbxSaveOeServersInTabSession.Location = new System.Drawing.Point(36, 285);
        this.cbxSaveOeServersInTabSession.Name = "cbxSaveOeServersInTabSession";
        this.cbxSaveOeServersInTabSession.Size = new System.Drawing.Size(286, 78);
        this.cbxSaveOeServersInTabSession.TabIndex = ((int)(111));
        this.cbxSaveOeServersInTabSession.Text = "save Object Explorer servers in tab session";
        this.cbxSaveOeServersInTabSession.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        this.cbxSaveOeServersInTabSession.UseVisualStyleBackColor = false;
        // 
        // ActionLoggerOptionsPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(104, 105);
        this.Controls.Add(this.tabControl1);
        this.Name = "ActionLoggerSettingsControl";
        this.Text = "Action Logger Settings";
        this.Controls.SetChildIndex(this.tabControl1, 0);
        this.tabControl1.ResumeLayout(false);
        this.tabPage_LoggerSettings.ResumeLayout(false);
        this.grpLogExclusions.ResumeLayout(false);
        this.grpLogExclusions.PerformLayout();
        this.grpWindowHistory.ResumeLayout(false);
        this.grpWindowHistory.PerformLayout();
        this.grpLogCleanUp.ResumeLayout(false);
        this.grpLogCleanUp.PerformLayout();
        this.pnlLoggerSettings.ResumeLayout(false);
        this.pnlLoggerSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numDeleteLogFilesValue)).EndInit();
        this.grpDayCount.ResumeLayout(false);
        this.grpDayCount.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numDaysBeforeToday)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numDeleteLogFilesMaxLOC)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numDaysAfterToday)).EndInit();
        this.grpWindowHistoryGUI.ResumeLayout(false);
        this.grpWindowHistoryGUI.PerformLayout();
        this.tabPage_LogFileSettings.ResumeLayout(false);
        this.tabPage_LogFileSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trbFileSaveInterval)).EndInit();
        this.tabPage_DbSaveSettings.ResumeLayout(false);
        this.tabPage_DbSaveSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trbDbSaveInterval)).EndInit();
        this.pnlQueryBuilder.ResumeLayout(false);
        this.tabPage_TabContentSaveSettings.ResumeLayout(false);
        this.tabPage_TabContentSaveSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.trbTabContentSaveInterval)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage_LoggerSettings;
    private System.Windows.Forms.TabPage tabPage_LogFileSettings;
    private System.Windows.Forms.TabPage tabPage_DbSaveSettings;
    private System.Windows.Forms.TabPage tabPage_TabContentSaveSettings;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.LinkLabel lblhistoryShortcut;
    private System.Windows.Forms.Label lblhistoryShortcutDesc;
    private System.Windows.Forms.LinkLabel lblOpenHistoryShortCut;
    private System.Windows.Forms.Label lblOpenHistoryShortCutDesc;
    private System.Windows.Forms.CheckBox chkDeleteLogFiles;
    private System.Windows.Forms.Panel pnlLoggerSettings;
    private System.Windows.Forms.RadioButton radDeleteLogFilesTimeUnitMinutes;
    private System.Windows.Forms.RadioButton radDeleteLogFilesTimeUnitDays;
    private System.Windows.Forms.RadioButton radDeleteLogFilesTimeUnitHours;
    private System.Windows.Forms.NumericUpDown numDeleteLogFilesValue;
    private System.Windows.Forms.GroupBox grpDayCount;
    private System.Windows.Forms.NumericUpDown numDaysBeforeToday;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label lblDaysBeforeCleanupRange;
    private System.Windows.Forms.NumericUpDown numDeleteLogFilesMaxLOC;
    private System.Windows.Forms.NumericUpDown numDaysAfterToday;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.GroupBox grpWindowHistoryGUI;
    private System.Windows.Forms.CheckBox chkEnableCurrentWindowHistory;
    private System.Windows.Forms.TextBox txtWindowHistoryRowHeight;
    private System.Windows.Forms.CheckBox chkShowOnFirstSQLWindowActivation;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.GroupBox grpLogCleanUp;
    private System.Windows.Forms.Label lblInfoDisabled;
    private System.Windows.Forms.GroupBox grpWindowHistory;
    private System.Windows.Forms.Label lblRestoreTabSessionShortCutDesc;
    private System.Windows.Forms.LinkLabel lblRestoreTabSessionShortCut;
    private System.Windows.Forms.GroupBox grpLogExclusions;
    private System.Windows.Forms.Label lblExclusionString02;
    private System.Windows.Forms.Label lblExclusionInfo;
    private System.Windows.Forms.TextBox txtLogExclusionIdentifier;
    private System.Windows.Forms.Label lblExclusionString01;
    private System.Windows.Forms.CheckBox chkEnableExclusions;
    private System.Windows.Forms.Button btnPickLogInsertFilePath;
    private System.Windows.Forms.TextBox txtFileSaveMainPath;
    private System.Windows.Forms.Label lblFileSaveMainPath;
    private System.Windows.Forms.TextBox txtFileSaveInterval;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TrackBar trbFileSaveInterval;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckBox cbxFileSaveEnabled;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Button btnPickDbConnString;
    private System.Windows.Forms.TextBox txtDbSaveConnString;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label lblDbConnString;
    private System.Windows.Forms.Label lblDbInsertScriptLabel;
    private System.Windows.Forms.TrackBar trbDbSaveInterval;
    private System.Windows.Forms.TextBox txtDbSaveInterval;
    private System.Windows.Forms.Panel pnlQueryBuilder;
    private System.Windows.Forms.RichTextBox rtxDbSaveInsertScript;
    private System.Windows.Forms.CheckBox cbxDbSaveEnabled;
    private System.Windows.Forms.CheckBox cbxAskForRestoreTabSession;
    private System.Windows.Forms.CheckBox cbxAutoSaveExistingFiles;
    private System.Windows.Forms.Button btnPickTabSessionsPath;
    private System.Windows.Forms.TextBox txtTabSessionsSaveMainPath;
    private System.Windows.Forms.Button btnPickTabContentPath;
    private System.Windows.Forms.TextBox txtTabContentSaveMainPath;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label lblAutoSaveTimeLabel;
    private System.Windows.Forms.TextBox txtTabContentSaveInterval;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.TrackBar trbTabContentSaveInterval;
    private System.Windows.Forms.CheckBox cbxTabContentSaveEnabled;
    private System.Windows.Forms.CheckBox cbxSaveOeServersInTabSession;
}
