/*
 * Shows the package's general settings and hands export, import and reset to the
 * SettingsController passed to the constructor. The constructor builds the controls, stores the
 * controller and then fills the controls from the shared settings instance, so the controls must
 * exist before the settings are read into them. Each action button hides stale status labels,
 * shows a wait cursor and shows its green label only when the controller call returns true. The
 * log folder box falls back to a folder under local application data whenever it would be left
 * empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SSMSToolsPackFeatures.General;

/// <summary>
/// Settings dialog for the package's general options.
/// </summary>
internal sealed partial class OptionsForm : SettingsDialogBase
{
    /// <summary>
    /// Set once in the constructor and used by the export, import and reset click handlers.
    /// </summary>
    private SettingsController helper;
    /// <summary>
    /// Owns the tooltip, so disposing it in Dispose also releases the tooltip.
    /// </summary>
    private IContainer components;
    private ToolTip tooltip;
    private TabPage tabGeneral;
    private GroupBox grpLogging;
    private CheckBox chkEnableLogging;
    private Label lblConfigureLogging;
    private TextBox textLoggingFileLocation;
    private Button btnSelectLogFile;
    private GroupBox grpVersionInfo;
    private Label lblVersionCheckDone;
    private CheckBox chkEnableVersionCheck;
    private Button btnCheckForNow;
    private Button btnOpenUpdatesWebsite;
    private GroupBox grpSettings;
    private Label labelAdditionalActivityLogging;
    private Label lblResetDone;
    private Button btnResetSettings;
    private Button btnImportSettings;
    private Label lblImportDone;
    private Button btnExportSettings;
    private Label lblExportDone;
    private GroupBox grpMenuPlacement;
    private RadioButton optMenuOnTop;
    private RadioButton optMenuInTaskbar;
    private Label lblRestartRequired;
    private TabControl tabsFeatures;
    private CheckBox chkShowWhatsNewAtStartup;
    private GroupBox grpOptions;
    private Button btnPrependCommentHelp;
    private Label labelPrependComment;
    private TextBox textPrependComment;

    public OptionsForm(SettingsController controller)
    {
        InitializeComponent();

        helper = controller;

        // Must follow InitializeComponent because it writes into the controls created there.
        LoadSettings();
    }

    private void LoadSettings()
    {
        _currSettings = SSMSToolsPackFeatures.General.GeneralSettings.GetInstance();

        optMenuOnTop.Checked = _currSettings.IsMenuOnTop;
        // Setting the top option to false does not check its partner, so the taskbar option is set
        // explicitly; IsMenuOnTop false gives top unchecked and taskbar checked.
        optMenuInTaskbar.Checked = optMenuOnTop.Checked == false;
        textLoggingFileLocation.Text = SettingsController.LogFolder;
        chkEnableVersionCheck.Checked = _currSettings.CheckForUpdatesAtStartup;
        textPrependComment.Text = _currSettings.PrependScript;
        chkEnableLogging.Checked = _currSettings.LoggingEnabled;

        // The box is checked only when the stored version string equals this assembly's version;
        // otherwise it keeps its unchecked default.
        if (_currSettings.WhatsNewLastShownVersion == base.GetType().Assembly.GetName().Version.ToString())
        {
            chkShowWhatsNewAtStartup.Checked = true;
        }
    }
    private void ExportSettingsClick(object sender, EventArgs e)
    {
        // Both labels are hidden so only this click's outcome shows, and DoEvents repaints before
        // the controller call blocks.
        lblExportDone.Visible = false;
        lblImportDone.Visible = false;
        this.Cursor = Cursors.WaitCursor;
        Application.DoEvents();
        if (helper.ExportSettings())
        {
            lblExportDone.Visible = true;
        }
        this.Cursor = Cursors.Default;
    }
    private void ImportSettingsClick(object sender, EventArgs e)
    {
        lblExportDone.Visible = false;
        lblImportDone.Visible = false;
        this.Cursor = Cursors.WaitCursor;
        Application.DoEvents();
        // Import follows the same steps as export, with the success label chosen by the
        // controller's result.
        if (helper.ImportSettings())
        {
            lblImportDone.Visible = true;
        }
        this.Cursor = Cursors.Default;
    }
    private void OpenUpdatesWebsite(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start("https://www.tools-home.example/");
    }
    private void SelectLog(object sender, EventArgs e)
    {
        // Starts as null so the finally block can skip disposal if construction throws.
        FolderBrowserDialog browser = null;
        try
        {
            browser = new FolderBrowserDialog();
            browser.ShowNewFolderButton = true;
            browser.Description = "Select the folder to store the log files";
            if (browser.ShowDialog() == DialogResult.OK)
            {
                // An OK result with an empty path falls back to the default log folder.
                if (browser.SelectedPath == "")
                {
                    browser.SelectedPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SSMSBoost");
                }
                textLoggingFileLocation.Text = browser.SelectedPath;
            }
        }
        finally
        {
            if (browser != null) browser.Dispose();
        }
    }
    /// <summary>
    /// Runs when focus leaves the box, so clearing it restores the default folder instead of
    /// leaving it blank.
    /// </summary>
    private void LoggingFileLocationLeaveControl(object sender, EventArgs e)
    {
        if (textLoggingFileLocation.Text == "")
        {
            textLoggingFileLocation.Text = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SSMSBoost");
        }
    }
    private void ResetSettingsClick(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        lblResetDone.Visible = false;
        Application.DoEvents();
        if (helper.ResetSettings())
        {
            lblResetDone.Visible = true;
        }
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// The help label has the same location and size as the comment box, so toggling it covers or
    /// reveals the box.
    /// </summary>
    private void TogglePrependCommentHelp(object sender, EventArgs e)
    {
        labelPrependComment.Visible = !labelPrependComment.Visible;
    }
    protected override void Dispose(bool disposing)
    {
        // Components are released only on an explicit dispose, not on the finalizer path.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Layout is suspended while controls are created, nested and wired to handlers, then resumed
    /// once at the end.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
        this.tooltip = new System.Windows.Forms.ToolTip(this.components);
        this.labelAdditionalActivityLogging = new System.Windows.Forms.Label();
        this.tabGeneral = new System.Windows.Forms.TabPage();
        this.grpOptions = new System.Windows.Forms.GroupBox();
        this.btnPrependCommentHelp = new System.Windows.Forms.Button();
        this.labelPrependComment = new System.Windows.Forms.Label();
        this.textPrependComment = new System.Windows.Forms.TextBox();
        this.grpLogging = new System.Windows.Forms.GroupBox();
        this.chkEnableLogging = new System.Windows.Forms.CheckBox();
        this.lblConfigureLogging = new System.Windows.Forms.Label();
        this.textLoggingFileLocation = new System.Windows.Forms.TextBox();
        this.btnSelectLogFile = new System.Windows.Forms.Button();
        this.grpVersionInfo = new System.Windows.Forms.GroupBox();
        this.chkShowWhatsNewAtStartup = new System.Windows.Forms.CheckBox();
        this.lblVersionCheckDone = new System.Windows.Forms.Label();
        this.chkEnableVersionCheck = new System.Windows.Forms.CheckBox();
        this.btnCheckForNow = new System.Windows.Forms.Button();
        this.btnOpenUpdatesWebsite = new System.Windows.Forms.Button();
        this.grpSettings = new System.Windows.Forms.GroupBox();
        this.lblResetDone = new System.Windows.Forms.Label();
        this.btnResetSettings = new System.Windows.Forms.Button();
        this.btnImportSettings = new System.Windows.Forms.Button();
        this.lblImportDone = new System.Windows.Forms.Label();
        this.btnExportSettings = new System.Windows.Forms.Button();
        this.lblExportDone = new System.Windows.Forms.Label();
        this.grpMenuPlacement = new System.Windows.Forms.GroupBox();
        this.optMenuOnTop = new System.Windows.Forms.RadioButton();
        this.optMenuInTaskbar = new System.Windows.Forms.RadioButton();
        this.lblRestartRequired = new System.Windows.Forms.Label();
        this.tabsFeatures = new System.Windows.Forms.TabControl();
        this.tabGeneral.SuspendLayout();
        this.grpOptions.SuspendLayout();
        this.grpLogging.SuspendLayout();
        this.grpVersionInfo.SuspendLayout();
        this.grpSettings.SuspendLayout();
        this.grpMenuPlacement.SuspendLayout();
        this.tabsFeatures.SuspendLayout();
        this.SuspendLayout();

        this.tooltip.AutomaticDelay = 100;
        this.tooltip.AutoPopDelay = 30000;
        this.tooltip.InitialDelay = 100;
        this.tooltip.ReshowDelay = 20;

        this.labelAdditionalActivityLogging.AutoSize = true;
        this.labelAdditionalActivityLogging.Location = new System.Drawing.Point(436, 95);
        this.labelAdditionalActivityLogging.Name = "labelAdditionalActivityLogging";
        this.labelAdditionalActivityLogging.Size = new System.Drawing.Size(400, 52);
        this.labelAdditionalActivityLogging.TabIndex = 216;
        this.labelAdditionalActivityLogging.Text = "Export the current settings to a file, import them from a file or reset them to their default values.";
        this.tooltip.SetToolTip(this.labelAdditionalActivityLogging, resources.GetString("labelAdditionalActivityLogging.ToolTip"));

        this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;
        this.tabGeneral.Controls.Add(this.grpOptions);
        this.tabGeneral.Controls.Add(this.grpLogging);
        this.tabGeneral.Controls.Add(this.grpVersionInfo);
        this.tabGeneral.Controls.Add(this.grpSettings);
        this.tabGeneral.Controls.Add(this.grpMenuPlacement);
        this.tabGeneral.Controls.Add(this.lblRestartRequired);
        this.tabGeneral.Location = new System.Drawing.Point(16, 43);
        this.tabGeneral.Name = "tabPage2";
        this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
        this.tabGeneral.Size = new System.Drawing.Size(938, 1040);
        this.tabGeneral.TabIndex = 0;
        this.tabGeneral.Text = "General";

        this.grpOptions.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right;
        this.grpOptions.Controls.Add(this.btnPrependCommentHelp);
        this.grpOptions.Controls.Add(this.labelPrependComment);
        this.grpOptions.Controls.Add(this.textPrependComment);
        this.grpOptions.Location = new System.Drawing.Point(360, 49);
        this.grpOptions.Name = "grpOptions";
        this.grpOptions.Size = new System.Drawing.Size(560, 320);
        this.grpOptions.TabIndex = 95;
        this.grpOptions.TabStop = false;
        this.grpOptions.Text = "Options";

        this.btnPrependCommentHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnPrependCommentHelp.BackColor = System.Drawing.SystemColors.Control;
        this.btnPrependCommentHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.btnPrependCommentHelp.ForeColor = System.Drawing.SystemColors.ControlText;
        this.btnPrependCommentHelp.Location = new System.Drawing.Point(500, 40);
        this.btnPrependCommentHelp.Name = "btnPrependCommentHelp";
        this.btnPrependCommentHelp.Size = new System.Drawing.Size(40, 40);
        this.btnPrependCommentHelp.TabIndex = 216;
        this.btnPrependCommentHelp.Text = "?";
        this.btnPrependCommentHelp.UseVisualStyleBackColor = false;
        this.btnPrependCommentHelp.Click += new System.EventHandler(this.TogglePrependCommentHelp);

        this.labelPrependComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.labelPrependComment.Location = new System.Drawing.Point(34, 94);
        this.labelPrependComment.Name = "labelPrependComment";
        this.labelPrependComment.Size = new System.Drawing.Size(480, 204);
        this.labelPrependComment.TabIndex = 47;
        this.labelPrependComment.Text = "Prepend comment below to front of script";
        this.labelPrependComment.Visible = false;

        this.textPrependComment.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textPrependComment.Location = new System.Drawing.Point(34, 94);
        this.textPrependComment.Multiline = true;
        this.textPrependComment.Name = "textPrependComment";
        this.textPrependComment.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.textPrependComment.Size = new System.Drawing.Size(480, 204);
        this.textPrependComment.TabIndex = 71;

        this.grpLogging.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right;
        this.grpLogging.Controls.Add(this.chkEnableLogging);
        this.grpLogging.Controls.Add(this.lblConfigureLogging);
        this.grpLogging.Controls.Add(this.textLoggingFileLocation);
        this.grpLogging.Controls.Add(this.btnSelectLogFile);
        this.grpLogging.Location = new System.Drawing.Point(49, 750);
        this.grpLogging.Name = "grpLogging";
        this.grpLogging.Size = new System.Drawing.Size(871, 200);
        this.grpLogging.TabIndex = 91;
        this.grpLogging.TabStop = false;
        this.grpLogging.Text = "Activity logging";

        this.chkEnableLogging.AutoSize = true;
        this.chkEnableLogging.Location = new System.Drawing.Point(34, 40);
        this.chkEnableLogging.Name = "chkEnableLogging";
        this.chkEnableLogging.Size = new System.Drawing.Size(244, 30);
        this.chkEnableLogging.TabIndex = 195;
        this.chkEnableLogging.Text = "Enable activity logging";
        this.chkEnableLogging.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.chkEnableLogging.UseVisualStyleBackColor = true;

        this.lblConfigureLogging.AutoSize = true;
        this.lblConfigureLogging.Location = new System.Drawing.Point(34, 80);
        this.lblConfigureLogging.Name = "lblConfigureLogging";
        this.lblConfigureLogging.Size = new System.Drawing.Size(531, 26);
        this.lblConfigureLogging.TabIndex = 47;
        this.lblConfigureLogging.Text = "Configure the location to save any package activity logging files.";

        this.textLoggingFileLocation.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textLoggingFileLocation.Location = new System.Drawing.Point(34, 120);
        this.textLoggingFileLocation.Name = "textLoggingFileLocation";
        this.textLoggingFileLocation.Size = new System.Drawing.Size(600, 34);
        this.textLoggingFileLocation.TabIndex = 71;
        this.textLoggingFileLocation.Leave += new EventHandler(LoggingFileLocationLeaveControl);

        this.btnSelectLogFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnSelectLogFile.BackColor = System.Drawing.SystemColors.Control;
        this.btnSelectLogFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.btnSelectLogFile.ForeColor = System.Drawing.SystemColors.ControlText;
        this.btnSelectLogFile.Location = new System.Drawing.Point(650, 117);
        this.btnSelectLogFile.Name = "btnSelectLogFile";
        this.btnSelectLogFile.Size = new System.Drawing.Size(184, 43);
        this.btnSelectLogFile.TabIndex = 185;
        this.btnSelectLogFile.Text = "Change";
        this.btnSelectLogFile.UseVisualStyleBackColor = false;
        this.btnSelectLogFile.Click += new EventHandler(SelectLog);

        this.grpVersionInfo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.grpVersionInfo.BackColor = System.Drawing.SystemColors.Control;
        this.grpVersionInfo.Controls.Add(this.chkShowWhatsNewAtStartup);
        this.grpVersionInfo.Controls.Add(this.lblVersionCheckDone);
        this.grpVersionInfo.Controls.Add(this.chkEnableVersionCheck);
        this.grpVersionInfo.Controls.Add(this.btnCheckForNow);
        this.grpVersionInfo.Controls.Add(this.btnOpenUpdatesWebsite);
        this.grpVersionInfo.Location = new System.Drawing.Point(49, 390);
        this.grpVersionInfo.Name = "grpVersionInfo";
        this.grpVersionInfo.Size = new System.Drawing.Size(871, 160);
        this.grpVersionInfo.TabIndex = 95;
        this.grpVersionInfo.TabStop = false;
        this.grpVersionInfo.Text = "Version";

        this.chkShowWhatsNewAtStartup.AutoSize = true;
        this.chkShowWhatsNewAtStartup.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
        this.chkShowWhatsNewAtStartup.Location = new System.Drawing.Point(436, 40);
        this.chkShowWhatsNewAtStartup.Name = "chkShowWhatsNewAtStartup";
        this.chkShowWhatsNewAtStartup.Size = new System.Drawing.Size(420, 31);
        this.chkShowWhatsNewAtStartup.TabIndex = 81;
        this.chkShowWhatsNewAtStartup.Text = "Show what's new when going to a new version (disable to improve startup speed a b" +
"it)";
        this.chkShowWhatsNewAtStartup.UseVisualStyleBackColor = true;

        this.lblVersionCheckDone.BackColor = System.Drawing.Color.DarkGreen;
        this.lblVersionCheckDone.ForeColor = System.Drawing.Color.White;
        this.lblVersionCheckDone.Location = new System.Drawing.Point(230, 90);
        this.lblVersionCheckDone.Name = "lblVersionCheckDone";
        this.lblVersionCheckDone.Size = new System.Drawing.Size(131, 43);
        this.lblVersionCheckDone.TabIndex = 183;
        this.lblVersionCheckDone.Text = "Done";
        this.lblVersionCheckDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.lblVersionCheckDone.Visible = false;

        this.chkEnableVersionCheck.AutoSize = true;
        this.chkEnableVersionCheck.Location = new System.Drawing.Point(34, 40);
        this.chkEnableVersionCheck.Name = "chkEnableVersionCheck";
        this.chkEnableVersionCheck.Size = new System.Drawing.Size(216, 31);
        this.chkEnableVersionCheck.TabIndex = 43;
        this.chkEnableVersionCheck.Text = "Enable version check";
        this.chkEnableVersionCheck.UseVisualStyleBackColor = true;

        this.btnCheckForNow.BackColor = System.Drawing.SystemColors.Control;
        this.btnCheckForNow.Location = new System.Drawing.Point(34, 90);
        this.btnCheckForNow.Name = "btnCheckForNow";
        this.btnCheckForNow.Size = new System.Drawing.Size(183, 45);
        this.btnCheckForNow.TabIndex = 89;
        this.btnCheckForNow.Text = "Check Now";
        this.btnCheckForNow.UseVisualStyleBackColor = false;
        this.btnCheckForNow.Click += new EventHandler(CheckForVersionUpdate);

        this.btnOpenUpdatesWebsite.BackColor = System.Drawing.SystemColors.Control;
        this.btnOpenUpdatesWebsite.FlatAppearance.BorderColor = System.Drawing.Color.White;
        this.btnOpenUpdatesWebsite.FlatAppearance.BorderSize = 0;
        this.btnOpenUpdatesWebsite.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        this.btnOpenUpdatesWebsite.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        this.btnOpenUpdatesWebsite.Location = new System.Drawing.Point(436, 90);
        this.btnOpenUpdatesWebsite.Name = "btnOpenUpdatesWebsite";
        this.btnOpenUpdatesWebsite.Size = new System.Drawing.Size(330, 45);
        this.btnOpenUpdatesWebsite.TabIndex = 218;
        this.btnOpenUpdatesWebsite.Text = "See Latest Version";
        this.btnOpenUpdatesWebsite.UseVisualStyleBackColor = false;
        this.btnOpenUpdatesWebsite.Visible = false;
        this.btnOpenUpdatesWebsite.Click += new EventHandler(OpenUpdatesWebsite);

        this.grpSettings.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.grpSettings.Controls.Add(this.labelAdditionalActivityLogging);
        this.grpSettings.Controls.Add(this.lblResetDone);
        this.grpSettings.Controls.Add(this.btnResetSettings);
        this.grpSettings.Controls.Add(this.btnImportSettings);
        this.grpSettings.Controls.Add(this.lblImportDone);
        this.grpSettings.Controls.Add(this.btnExportSettings);
        this.grpSettings.Controls.Add(this.lblExportDone);
        this.grpSettings.Location = new System.Drawing.Point(49, 570);
        this.grpSettings.Name = "grpSettings";
        this.grpSettings.Size = new System.Drawing.Size(871, 160);
        this.grpSettings.TabIndex = 201;
        this.grpSettings.TabStop = false;
        this.grpSettings.Text = "Settings";

        this.lblResetDone.BackColor = System.Drawing.Color.DarkGreen;
        this.lblResetDone.ForeColor = System.Drawing.Color.White;
        this.lblResetDone.Location = new System.Drawing.Point(636, 40);
        this.lblResetDone.Name = "lblResetDone";
        this.lblResetDone.Size = new System.Drawing.Size(131, 43);
        this.lblResetDone.TabIndex = 81;
        this.lblResetDone.Text = "Reset";
        this.lblResetDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.lblResetDone.Visible = false;

        this.btnResetSettings.BackColor = System.Drawing.SystemColors.Control;
        this.btnResetSettings.Location = new System.Drawing.Point(436, 40);
        this.btnResetSettings.Name = "btnResetSettings";
        this.btnResetSettings.Size = new System.Drawing.Size(183, 45);
        this.btnResetSettings.TabIndex = 183;
        this.btnResetSettings.Text = "Reset to defaults";
        this.btnResetSettings.UseVisualStyleBackColor = false;
        this.btnResetSettings.Click += new System.EventHandler(this.ResetSettingsClick);

        this.btnImportSettings.BackColor = System.Drawing.SystemColors.Control;
        this.btnImportSettings.Location = new System.Drawing.Point(34, 95);
        this.btnImportSettings.Name = "btnImportSettings";
        this.btnImportSettings.Size = new System.Drawing.Size(183, 45);
        this.btnImportSettings.TabIndex = 186;
        this.btnImportSettings.Text = "Import";
        this.btnImportSettings.UseVisualStyleBackColor = false;
        this.btnImportSettings.Click += new System.EventHandler(this.ImportSettingsClick);

        this.lblImportDone.BackColor = System.Drawing.Color.DarkGreen;
        this.lblImportDone.ForeColor = System.Drawing.Color.White;
        this.lblImportDone.Location = new System.Drawing.Point(230, 95);
        this.lblImportDone.Name = "lblImportDone";
        this.lblImportDone.Size = new System.Drawing.Size(131, 43);
        this.lblImportDone.TabIndex = 182;
        this.lblImportDone.Text = "Imported";
        this.lblImportDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.lblImportDone.Visible = false;

        this.btnExportSettings.BackColor = System.Drawing.SystemColors.Control;
        this.btnExportSettings.Location = new System.Drawing.Point(34, 40);
        this.btnExportSettings.Name = "btnExportSettings";
        this.btnExportSettings.Size = new System.Drawing.Size(183, 45);
        this.btnExportSettings.TabIndex = 59;
        this.btnExportSettings.Text = "Export";
        this.btnExportSettings.UseVisualStyleBackColor = false;
        this.btnExportSettings.Click += new System.EventHandler(this.ExportSettingsClick);

        this.lblExportDone.BackColor = System.Drawing.Color.DarkGreen;
        this.lblExportDone.ForeColor = System.Drawing.Color.White;
        this.lblExportDone.Location = new System.Drawing.Point(230, 40);
        this.lblExportDone.Name = "lblExportDone";
        this.lblExportDone.Size = new System.Drawing.Size(131, 43);
        this.lblExportDone.TabIndex = 79;
        this.lblExportDone.Text = "Saved";
        this.lblExportDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.lblExportDone.Visible = false;

        this.grpMenuPlacement.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.grpMenuPlacement.Controls.Add(this.optMenuOnTop);
        this.grpMenuPlacement.Controls.Add(this.optMenuInTaskbar);
        this.grpMenuPlacement.ForeColor = System.Drawing.SystemColors.ControlText;
        this.grpMenuPlacement.Location = new System.Drawing.Point(49, 49);
        this.grpMenuPlacement.Name = "grpMenuPlacement";
        this.grpMenuPlacement.Size = new System.Drawing.Size(286, 320);
        this.grpMenuPlacement.TabIndex = 74;
        this.grpMenuPlacement.TabStop = false;
        this.grpMenuPlacement.Text = "Placement";

        this.optMenuOnTop.AutoSize = true;
        this.optMenuOnTop.Checked = true;
        this.optMenuOnTop.Location = new System.Drawing.Point(34, 60);
        this.optMenuOnTop.Name = "optMenuOnTop";
        this.optMenuOnTop.Size = new System.Drawing.Size(180, 30);
        this.optMenuOnTop.TabIndex = 20;
        this.optMenuOnTop.TabStop = true;
        this.optMenuOnTop.Text = "Add to Menu";
        this.optMenuOnTop.UseVisualStyleBackColor = true;

        this.optMenuInTaskbar.AutoSize = true;
        this.optMenuInTaskbar.Location = new System.Drawing.Point(34, 110);
        this.optMenuInTaskbar.Name = "optMenuInTaskbar";
        this.optMenuInTaskbar.Size = new System.Drawing.Size(199, 30);
        this.optMenuInTaskbar.TabIndex = 3;
        this.optMenuInTaskbar.Text = "Add to Taskbar";
        this.optMenuInTaskbar.UseVisualStyleBackColor = true;

        this.lblRestartRequired.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
        this.lblRestartRequired.BackColor = System.Drawing.Color.White;
        this.lblRestartRequired.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblRestartRequired.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.lblRestartRequired.ForeColor = System.Drawing.Color.DarkRed;
        this.lblRestartRequired.Location = new System.Drawing.Point(49, 970);
        this.lblRestartRequired.Name = "lblRestartRequired";
        this.lblRestartRequired.Size = new System.Drawing.Size(871, 50);
        this.lblRestartRequired.TabIndex = 87;
        this.lblRestartRequired.Text = "*** requires SSMS restart for changes to apply ***";
        this.lblRestartRequired.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        this.tabsFeatures.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right;
        this.tabsFeatures.Controls.Add(this.tabGeneral);
        this.tabsFeatures.Location = new System.Drawing.Point(49, 49);
        this.tabsFeatures.Name = "tabsFacilities";
        this.tabsFeatures.SelectedIndex = 0;
        this.tabsFeatures.Size = new System.Drawing.Size(970, 1100);
        this.tabsFeatures.TabIndex = 201;

        this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1067, 1200);
        this.Controls.Add(this.tabsFeatures);
        this.Name = "OptionsTabs";
        this.Text = "Settings";
        this.Controls.SetChildIndex(this.tabsFeatures, 0);
        this.tabGeneral.ResumeLayout(false);
        this.grpOptions.ResumeLayout(false);
        this.grpOptions.PerformLayout();
        this.grpLogging.ResumeLayout(false);
        this.grpLogging.PerformLayout();
        this.grpVersionInfo.ResumeLayout(false);
        this.grpVersionInfo.PerformLayout();
        this.grpSettings.ResumeLayout(false);
        this.grpSettings.PerformLayout();
        this.grpMenuPlacement.ResumeLayout(false);
        this.grpMenuPlacement.PerformLayout();
        this.tabsFeatures.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
